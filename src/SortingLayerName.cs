/// <summary>
/// OrderLayerに指定する時に使う名前
/// </summary>
public static class SortingLayerName
{
    /// <summary>
    /// Unity's built-in sorting layer, which always exists.
    /// </summary>
    public const string DEFAULT = "Default";
}
