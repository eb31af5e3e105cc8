// Stand-in for the Game scene file (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
    static void Game()
    {
        Camera(10f);
        EventSystem();

        // Rules, score and coins (the NGUI labels the GameManager writes).
        var hud = Obj("UI Root", null, typeof(UIPanel));
        Add<GameManager>(Obj("GameManager"), "_ScoreLabel", Label("ScoreLabel", hud, "0"), "_CoinLabel", Label("CoinLabel", hud, "0"));
        var canvas = Canvas("GameCanvas");
        Add<GameScoreLabel>(Text("GameScoreLabel", canvas, "0").gameObject);
        Add<GameCoinLabel>(Text("GameCoinLabel", canvas, "0").gameObject);
        Add<GameStageNoLabel>(Text("GameStageNoLabel", canvas, "01").gameObject);

        var left = Goal("LeftGoal", -4f, true);
        var right = Goal("RightGoal", 4f, false);
        var videoUI = VideoUI();

        Add<GameDirection>(Obj("GameDirection"), "_leftGoal", left, "_rightGoal", right, "_videoUI", videoUI);

        // The ball: still (gravity 0) until the game starts; its shadow is pinned to the floor line.
        var ball = Obj("Ball", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
        ball.tag = "MainBall";
        ball.transform.position = new Vector3(0, 0, 3);
        ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
        ball.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/GameObjectSprites/main_ball_1");
        var shadow = Obj("BallShadow", null, typeof(SpriteRenderer));
        shadow.GetComponent<SpriteRenderer>().sprite = Placeholder("ball_shadow");
        shadow.transform.position = new Vector3(0, -8.7f, 5);
        Add<BallBehaviour>(ball, "_shadow", shadow, "_leftGoal", left, "_rightGoal", right, "VecX", 3f, "VecY", 12f);

        var ground = Obj("Ground", null, typeof(BoxCollider2D), typeof(GroundBehaviour));
        ground.transform.position = new Vector3(0, -8.7f, 0);
        var groundCollider = ground.GetComponent<BoxCollider2D>();
        groundCollider.isTrigger = true;
        groundCollider.size = new Vector2(20f, 1f);

        PauseUI();
        GameHelp();
    }

    /// <summary>A hoop: net (Cloth), board, the gates Top/Middle/Bottom/Wall and the AnimationGoal parts.</summary>
    static GameObject Goal(string name, float x, bool isLeft)
    {
        var goal = Obj(name);
        goal.transform.position = new Vector3(x, 2f, 0);
        var net = Obj("Net", goal, typeof(Cloth));
        var board = Obj("Board", goal, typeof(SpriteRenderer));
        board.GetComponent<SpriteRenderer>().sprite = Placeholder("goal_board");
        board.transform.localPosition = new Vector3(isLeft ? -1f : 1f, 1f, 0);
        string[] gates = { "Top", "Middle", "Bottom", "Wall" };
        for (int i = 0; i < gates.Length; i++)
        {
            var gate = Obj(gates[i], goal, typeof(BoxCollider2D));
            gate.GetComponent<BoxCollider2D>().isTrigger = true;
            gate.transform.localPosition = i < 3 ? new Vector3(0, 0.5f - 0.5f * i, 0) : new Vector3(isLeft ? -1f : 1f, 1f, 0);
            Add<GoalBehaviour>(gate, "_type", (GoalBehaviour.TypeGate)i);
        }
        foreach (var part in new[] { "Rim", "CheckTotal" })
        {
            var anim = Obj(part, goal, typeof(BoxCollider2D));
            anim.GetComponent<BoxCollider2D>().isTrigger = true;
            Add<AnimationGoal>(anim, "_goalObject", net, "_boardObject", board, "IsLeft", isLeft);
        }
        return goal;
    }

    /// <summary>The continue offer: first child is its (hidden) canvas with Yes and No.</summary>
    static GameObject VideoUI()
    {
        var videoUI = Obj("VideoUI");
        var canvas = Canvas("VideoCanvas", videoUI);
        Text("VideoText", canvas, "WATCH A VIDEO TO CONTINUE?");
        var yes = Button<ButtonAssistant>("YesButton", canvas);
        var no = Button<ButtonAssistant>("NoButton", canvas);
        Add<VideoUI>(videoUI, "_yesButtonAssistant", yes, "_noButtonAssistant", no);
        return videoUI;
    }

    /// <summary>The pause menu (first child, hidden) and the pause button (uGUI ButtonAssistant + NGUI UIButton).</summary>
    static void PauseUI()
    {
        var pauseUI = Obj("PauseUI");
        var canvas = Canvas("PauseCanvas", pauseUI);
        var resume = Button<ButtonAssistant>("ResumeButton", canvas);
        var reset = Button<RetryButtonAssistant>("ResetButton", canvas);
        Button<BackTitleButtonAssistant>("BackTitleButton", canvas, "_location", BackTitleButtonAssistant.Location.Game);
        var pause = Button<ButtonAssistant>("PauseButton", pauseUI);
        Add<UISprite>(pause, "spriteName", "pause_button");
        Add<UIButton>(pause, "_normalSprite", "pause_button");
        Add<PauseUI>(pauseUI, "mainPauseButton", pause, "_pauseButtonAssistant", pause,
            "_resumeButtonAssistant", resume, "_resetButtonAssistant", reset);
    }

    /// <summary>The help shown when coming from Title (canvas off otherwise); pressing it starts the game.</summary>
    static void GameHelp()
    {
        var help = Obj("GameHelp", null, typeof(Canvas));
        help.GetComponent<Canvas>().enabled = false;
        Add<GameHelp>(help);
        Text("HelpText", help, "TAP TO JUMP. THROUGH THE HOOP FROM ABOVE!");
        Button<HelpLayerAssistant>("HelpLayer", help);
    }
}
