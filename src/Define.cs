/// <summary>
/// 定数を記載する
/// </summary>
public static class Define
{
    /// <summary>
    /// Unit text shown with scores; changing it affects every place that uses it.
    /// </summary>
    public const string SCORE_UNIT = "";
}
