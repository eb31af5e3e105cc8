/// <summary>
/// 使いまわすオブジェクトの名前
/// </summary>
public static class RecyclingObjectName
{
    /// <summary>
    /// Pooled objects are found by this name, so it must match the object's name.
    /// </summary>
    public const string SAMPLE_CUBE = "SampleCube";
}
