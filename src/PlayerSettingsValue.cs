/// <summary>
/// 保持していたいデータを記載する
/// </summary>
public static class PlayerSettingsValue
{
    /// <summary>
    /// Bundle identifier, version and product name kept together as compile-time constants.
    /// </summary>
    public const string BUNDLE_IDENTIFIER = "jp.alredor.ShibuyaBasketBall";
    public const string BUNDLE_VERSION = "1.0.0";
    public const string PRODUCT_NAME = "渋谷バスケ";
}
