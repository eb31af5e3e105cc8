/// <summary>
/// サウンド再生時の名前情報
/// </summary>
public static class AudioName
{
    /// <summary>
    /// Background music keys; each value keeps the BGM_ prefix, so the string alone tells a track
    /// from a sound effect.
    /// </summary>
    public const string BGM_IN_GAME = "BGM_InGame";
    public const string BGM_RESULT = "BGM_Result";
    public const string BGM_TITLE = "BGM_Title";
    /// <summary>
    /// Sound effect keys, all prefixed SE_; the value, not the constant name, is what other code
    /// receives, so renaming a constant changes nothing.
    /// </summary>
    public const string SE_BOUNCE = "SE_Bounce";
    public const string SE_BOUNCE_HOOP = "SE_BounceHoop";
    public const string SE_BUTTON = "SE_Button";
    public const string SE_CHEER = "SE_Cheer";
    public const string SE_COIN = "SE_Coin";
    public const string SE_GACHA_ROLL = "SE_GachaRoll";
    public const string SE_GACHA_TURN = "SE_GachaTurn";
    public const string SE_ITEM = "SE_Item";
    public const string SE_JUMP = "SE_Jump";
    public const string SE_SWISH = "SE_Swish";
    public const string SE_TIMEUP = "SE_Timeup";
}
