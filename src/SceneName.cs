/// <summary>
/// シーン遷移時の名前情報
/// </summary>
public static class SceneName
{
    /// <summary>
    /// Each name has a number under the same constant name in SceneNo, e.g. RESULT pairs with 2, so
    /// both tables change together.
    /// </summary>
    public const string GACHA_SCENE= "GachaScene";
    public const string GAME = "Game";
    public const string LEVEL_SELECT = "LevelSelect";
    public const string LOAD = "Load";
    public const string MODE_SELECT= "ModeSelect";
    public const string RESULT= "Result";
    public const string SELECT_BALL_SCENE= "SelectBallScene";
    public const string TITLE = "Title";
}
