// Stand-in for the Result, SelectBallScene and GachaScene scene files (see Scenes.cs).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>An NGUI button with the handler script T; its click runs the handler's method that click picks.</summary>
    static UIButton Handler<T>(string name, GameObject parent, string spriteName, Func<T, EventDelegate.Callback> click,
        params object[] fields) where T : Component
    {
        var button = NguiButton(name, parent, spriteName, null);
        button.onClick.Add(new EventDelegate(click(Add<T>(button.gameObject, fields))));
        return button;
    }

    /// <summary>A ResultUISwitcher group: resultTypes are the bits of its private ResultType (1 game over, 2 all clear, 4 clear).</summary>
    static GameObject Switcher(string name, GameObject parent, int resultTypes, GameType gameTypes)
    {
        var go = Obj(name, parent);
        var type = typeof(ResultUISwitcher).GetNestedType("ResultType", BindingFlags.NonPublic);
        Add<ResultUISwitcher>(go, "_targetResultType", Enum.ToObject(type, resultTypes), "_targetGameType", gameTypes);
        return go;
    }

    static void Result()
    {
        Camera();
        EventSystem();
        // The NGUI end screen.
        var ui = Obj("EndingUI", null, typeof(UIPanel));
        var gacha = Handler<EndingButton>("GachaButton", ui, "result_gacha", e => e.OnGachaClick);
        Add<EndingManager>(Obj("EndingManager", ui), "_bestScoreLabel", Label("BestScoreLabel", ui), "_coinQuantity", Label("CoinLabel", ui),
            "_canGetBallSprite", Sprite("CanGetBall", ui, "result_can_get_ball"), "_scoreLabel", Label("ScoreLabel", ui), "_gachaItem", gacha.gameObject);
        Handler<EndingButton>("TitleButton", ui, "result_title", e => e.OnTitleClick);
        Handler<EndingButton>("TwitterButton", ui, "result_twitter", e => e.OnTwitterClick, "_location", ShareLocation.Result);
        Handler<EndingButton>("RetryButtonN", ui, "result_retry", e => e.OnRetryClick);
        Handler<EndingButton>("CollectionButton", ui, "result_collection", e => e.OnCollectionClick);
        // The uGUI end screen.
        var canvas = Canvas("Canvas");
        Add<ResultLabel>(Text("ResultLabel", canvas).gameObject, "_textFormat", "SCORE {0}");
        var record = Obj("NewRecordObject", canvas, typeof(Image), typeof(NewRecordObject));
        record.GetComponent<Image>().sprite = Placeholder("new_record");
        Text("NewRecordText", record, "NEW RECORD");
        var all = GameType.Mini | GameType.ModeSelect | GameType.LevelSelect;
        var stages = GameType.ModeSelect | GameType.LevelSelect;
        Text("GameOverText", Switcher("GameOverGroup", canvas, 1, all), "GAME OVER");
        var clear = Switcher("ClearGroup", canvas, 4, stages);
        Text("ClearText", clear, "STAGE CLEAR");
        Button<NextLevelButtonAssistant>("NextLevel", clear);
        Text("AllClearText", Switcher("AllClearGroup", canvas, 2, all), "ALL CLEAR");
        Button<RetryButtonAssistant>("Retry", Switcher("RetryGroup", canvas, 1 | 2, all));
        Button<ToStageSelectButtonAssistant>("ToStageSelect", Switcher("StageSelectGroup", canvas, 1 | 2 | 4, stages));
        Button<BackTitleButtonAssistant>("BackTitle", canvas, "_location", BackTitleButtonAssistant.Location.Result);
        Button<TweetButtonAssistant>("Tweet", canvas, "_location", ShareLocation.Result);
    }

    /// <summary>Ball n of the carousel: a goal with a Cloth (BallBehaviour reads one) and a hidden lock.</summary>
    static GameObject BallPrefab(int n)
    {
        var ball = Obj("SelectBall" + n, null, typeof(SpriteRenderer));
        ball.GetComponent<SpriteRenderer>().sprite = Placeholder("main_ball_" + n);
        var goal = Obj("Goal", ball, typeof(Cloth));
        Add<BallBehaviour>(ball, "_leftGoal", goal, "_rightGoal", goal);
        var lockBall = Obj("Lock", ball, typeof(SpriteRenderer));
        lockBall.GetComponent<SpriteRenderer>().sprite = Placeholder("ball_lock");
        lockBall.tag = "LockBall";
        lockBall.SetActive(false);
        return ball;
    }

    static void SelectBall()
    {
        Camera();
        EventSystem();
        var controller = Obj("SelectBallController");
        var places = new GameObject[5];
        for (int i = 0; i < places.Length; i++)
        {
            places[i] = Obj("Place" + i, controller);
            places[i].transform.position = new Vector3(-4 + 2 * i, 0, 0);
        }
        var prefabs = new GameObject[10];
        for (int i = 0; i < prefabs.Length; i++)
        {
            int n = i + 1;
            prefabs[i] = Engine.CreateAsset(() => BallPrefab(n));
        }
        var canvas = Canvas("Canvas");
        var lockButton = Obj("LockButton", canvas, typeof(Image));
        lockButton.GetComponent<Image>().sprite = Placeholder("select_lock");
        var newImage = Obj("NewImage", canvas, typeof(Image));
        newImage.GetComponent<Image>().sprite = Placeholder("select_new");
        Add<SelectBallController>(controller, "_start", Button<ButtonAssistant>("StartButton", canvas),
            "_previous", Button<PreviousCharacterButotn>("PreviousButton", canvas), "_next", Button<NextCharacterButton>("NextButton", canvas),
            "_back", Button<ButtonAssistant>("BackButton", canvas), "_lockButton", lockButton, "_newImage", newImage,
            "_characters", places, "_prefapsInstance", prefabs);
        Button<GachaAssitant>("GachaButton", canvas);
        // The NGUI collection grid.
        var grid = Obj("CollectionGrid", null, typeof(UIPanel), typeof(MainGridController));
        for (int n = 1; n <= 10; n++)
        {
            var frame = Handler<CollectionButton>("Frame" + n, grid, "select_frame_1", c => c.OnBallFrameClick, "_ballFrameIndex", n);
            frame.hoverSprite = frame.pressedSprite = "select_frame_1";
            frame.transform.localPosition = new Vector3(-200 + 100 * ((n - 1) % 5), 300 - 120 * ((n - 1) / 5), 0);
            Sprite("BallFrame", frame.gameObject, "main_ball_" + n);
            Sprite("SelectedIcon", frame.gameObject, "select_icon");
        }
        Handler<CollectionButton>("CollectionBackButton", null, "collection_back", c => c.OnBackToPrevSceneClick);
    }

    static void Gacha()
    {
        Camera();
        EventSystem();
        var ui = Obj("GachaUI", null, typeof(UIPanel));
        // The machine: its body (clickable, animated) holds the capsules that GachaBallScript tilts.
        var machine = Obj("GachaMachine", ui, typeof(GachaBallScript));
        var body = Handler<GachaButton>("GachaBody", machine, "gacha_body", g => g.OnGachaBodyClick);
        body.gameObject.AddComponent<UISpriteAnimation>().enabled = false;
        for (int i = 1; i <= 6; i++) Sprite("Capsule" + i, body.gameObject, "gacha_capsule_" + (i % 2 + 1)).transform.localPosition = new Vector3(-75 + 30 * i, 40 * (i % 3), 0);
        var black = Sprite("Outlet", ui, "gacha_black");
        black.transform.localPosition = new Vector3(0, -300, 0);
        // The result pop-up, shrunk to nothing until a draw opens it.
        var popUp = Obj("ResultPopUp", ui, typeof(UIPanel));
        popUp.transform.localScale = Vector3.zero;
        var panel = Obj("ResultPanel", popUp, typeof(UIPanel));
        var close = Handler<GachaButton>("CloseButton", panel, "gacha_close", g => g.OnCloseResultClick);
        var fade = close.gameObject.AddComponent<TweenAlpha>();
        fade.from = 0f;
        fade.to = 1f;
        fade.enabled = false;
        Add<GachaController>(Obj("GachaController", ui), "_handleSprite", Sprite("Handle", ui, "gacha_handle"),
            "_mainBallSprite", Sprite("DropCapsule", ui, "gacha_capsule_1"), "_bodySprite", body.gameObject, "_blackSprite", black,
            "_tapSprite", Sprite("TapSprite", ui, "gacha_tap"), "_resultPopUp", popUp, "_coinLabel", Label("CoinLabel", ui),
            "_ballSprite1", Sprite("CapsuleTop", panel, "gacha_hit_1"), "_resultPanel", panel,
            "_ballSprite2", Sprite("CapsuleBottom", panel, "gacha_capsule_bottom"), "_ballGachaSprite", Sprite("PrizeBall", panel, "gacha_ball_1"),
            "_gachaEffSprite", Sprite("Effect", panel, "gacha_effect"), "_resultCloseButton", close.gameObject,
            "_newTextSprite", Sprite("NewText", panel, "gacha_new"));
        Handler<GachaButton>("BackButton", ui, "gacha_back", g => g.OnBackToPrevSceneClick);
        Button<SelectBallAssistant>("SelectBallButton", Canvas("Canvas"));
    }
}
