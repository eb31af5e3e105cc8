/// <summary>
/// シーン遷移時の番号
/// </summary>
public static class SceneNo
{
    /// <summary>
    /// The numbers 0 through 7 each appear once, so no two scene constants share a number.
    /// </summary>
    public const int GACHA_SCENE = 4;
    public const int GAME = 1;
    public const int LEVEL_SELECT = 5;
    public const int LOAD = 6;
    public const int MODE_SELECT = 7;
    public const int RESULT = 2;
    public const int SELECT_BALL_SCENE = 3;
    public const int TITLE = 0;
}
