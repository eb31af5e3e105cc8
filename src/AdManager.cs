/*
 * Maps each screen to a numeric ad slot and forwards ad requests to the AdPlugin component it
 * creates on itself. Init attaches and initialises the plugin, and Start then hooks the
 * leaderboard and scene-load events so each loaded scene refreshes the native ad. Movie ads run as
 * a round trip: ShowMovieAd stores the callback, pauses BGM and asks the plugin, and
 * FinishedPlayingMovieAd later resumes BGM and hands the result back. The string-argument handlers
 * treat only the exact text "true" as true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AdManager : SingletonMonoBehaviour<AdManager>
{
    /// <summary>
    /// These names are not real scenes; they are used only as keys into SCENE_NO_DICT_FOR_AD by
    /// UpdateAdWithTitleHelp and UpdateAdWithPause.
    /// </summary>
    private const string TITLE_HELP_SCENE_NAME = "TITLE_HELP_SCENE_NAME";
    private const string PAUSE_SCENE_NAME = "PAUSE_SCENE_NAME";

    /// <summary>
    /// 広告用のネイティブプラグイン
    /// </summary>
    private AdPlugin _adPlugin;
    //ムービー広告再生完了時のコールバック用delegate
    private Action<bool> _callbackMovieAd;
    //飛び出し広告完了時のコールバック用delegate
    private Action<bool> _callbackHouseAd;
    //ムービー広告再生準備が完了したか
    private bool _isPreparedMovieAd;
    //ムービー広告を再生中か
    private bool _isWatchingMovieAd;
    //飛び出し広告完了時のコールバックがあったか
    private bool _isCallbackHouseAd;
    // 申請中・審査中かどうか
    private bool _isRevewing = true;
    //ダイナミックリンク作成時に使用する。タイトル画面のコントローラー
    public TitleController _titleController;

    /// <summary>
    /// Scene name to the number sent to the native side. Several menu scenes share 1, and only 0
    /// (Title) and 4 (Result) can lead to a splash ad. Lookups use the indexer, so
    /// UpdateAdWithScene throws KeyNotFoundException for a scene name missing from this table.
    /// </summary>
    private static readonly Dictionary<string, int> SCENE_NO_DICT_FOR_AD
    = new Dictionary<string, int>(){
		{ "Title" ,0 },
        { "SelectBallScene", 1},
        { "GachaScene", 1},
        { "LevelSelect", 1},
        { "ModeSelect", 1},
        { TITLE_HELP_SCENE_NAME, 1000},
        { PAUSE_SCENE_NAME, 10000},
		{ "Load", 2 },
        { "Game", 3},
        { "Result", 4 }
    };

    public bool IsRevewing { get { return this._isRevewing; } }

    /// <summary>
    /// 広告の取得に成功しているか
    /// </summary>
    public bool IsPreparedMovieAd { get { return this._isPreparedMovieAd; } }
    public bool IsWatchingMovieAD
    {
        get
        {
            return this._isWatchingMovieAd;
        }
        set
        {
            this._isWatchingMovieAd = value;
        }
    }
    public bool IsCallbackHouseAd
    {
        get
        {
            return _isCallbackHouseAd;
        }
        set
        {
            _isCallbackHouseAd = value;
        }
    }
    /// <summary>
    /// 広告用のネイティブプラグインを初期化する
    /// </summary>
    protected override void Init()
    {
        base.Init();
        // ネイティブクラスを初期化する
        this._adPlugin = gameObject.AddComponent<AdPlugin>();
        this._adPlugin.Init();
    }

    private void Start()
    {
        // AdPlugin is a Unity object, so this comparison is also true when the component has been
        // destroyed, and no hooks are registered in that case.
        if (this._adPlugin == false)
        {
            return;
        }

        this._titleController = null;
        //ランキングに飛び出し広告を入れる
        SingletonMonoBehaviour<RankingManager>.Instance.OnShowLeaderBoard += this._adPlugin.AddAdToLeaderBoard;
        // シーンを読み込む度にそのシーンの広告にする
        SingletonMonoBehaviour<SceneNavigator>.Instance.OnLoadedScene += _ => UpdateAdWithScene(SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName);

        // Called directly with "false", so _isRevewing ends up false, and the first ad update for
        // the current scene runs with canSplash false and shows no splash.
        this.OnInitNative("false");
    }
    // ネイティブから初期化完了したことを通知して貰う
    private void OnInitNative(string isRevewing)
    {
        this._isRevewing = isRevewing == "true";
        UpdateAdWithScene (SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName, false);
        Debug.Log ("OnInitNative : " + this._isRevewing);
    }

    /// <summary>
    /// 飛び出し広告を表示すべきか確認し、表示する
    /// </summary>
    /// <param name="sceneNo"></param>
    private void ShowSplashAdIfNeeded (int sceneNo)
    {
        // シーンの遷移元がLevelSelectまたはmodeSelectの場合はSplashを出さない
        if( SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName.AnyEqual("LevelSelect", "ModeSelect")) {
            return;
        }
        // タイトルとリザルトがなければ、スプラッシュ広告を表示しない
        if (sceneNo != SCENE_NO_DICT_FOR_AD ["Title"] && sceneNo != SCENE_NO_DICT_FOR_AD ["Result"]) {
            return;
        }
        // PlayCount is passed along, but AdPlugin uses it only for scene numbers other than 0.
        this._adPlugin.ShowSplashAd(sceneNo, UserData.PlayCount);
    }

    /// <summary>
    /// シーンに合った広告を表示する
    /// </summary>
    public void UpdateAdWithScene(string sceneName, bool canSplash = true)
    {
        if (this._adPlugin == false)
        {
            return;
        }
        int sceneNo = SCENE_NO_DICT_FOR_AD [sceneName];
        // ネイティブの広告を更新する
        this._adPlugin.UpdateAdByScene(sceneNo);
        // シーンに合った飛び出し広告を表示する
        if (canSplash) {
            this.ShowSplashAdIfNeeded (sceneNo);
        }
    }

    /// <summary>
    /// TitleHelp画面用の広告
    /// </summary>
    public void UpdateAdWithTitleHelp()
    {
        UpdateAdWithScene (TITLE_HELP_SCENE_NAME);
    }
    /// <summary>
    /// 一時停止時のみに出す広告
    /// </summary>
    public void UpdateAdWithPause(bool isPause)
    {
        // Both branches go through UpdateAdWithScene with splash allowed, but 10000 and 3 are
        // neither Title nor Result, so no splash is shown either way.
        UpdateAdWithScene (isPause ? PAUSE_SCENE_NAME : "Game");
    }
    /// <summary>
    /// 壁紙広告を表示する
    /// </summary>
    public void ShowWallAd()
    {
        this._adPlugin.ShowWallAd();
    }
    /// <summary>
    /// ボールデータ表示時のみ出す広告
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowNativeAd(bool isShow)
    {
        this._adPlugin.ShowNativeAd(isShow);
    }

    /// <summary>
    /// 広告の取得に成功したことを通知して貰う
    /// </summary>
    /// <param name="log">使わないので空白を入れている</param>
    private void PreparedMovieAd(string log)
    {
        Debug.Log("PreparedMovieAd : " + this._isRevewing);
        this._isPreparedMovieAd = true;
    }

    /// <summary>
    /// ムービー広告最後まで見たことを通知する
    /// </summary>
    /// <param name="isSuccessText">ムービー広告を最後まで見たか</param>
    private void FinishedPlayingMovieAd(string isSuccessText)
    {
        // Any text other than exactly "true" counts as not watched to the end. IsPreparedMovieAd
        // stays false until PreparedMovieAd is called again.
        bool isSuccess = isSuccessText == "true";
        Debug.Log("FinishedPlayingMovieAd : " + isSuccess);
        this._isPreparedMovieAd = false;
        // Resumes the BGM paused in ShowMovieAd even when no callback is stored.
        SingletonMonoBehaviour<BGMManager>.Instance.Resume ();

        if (this._callbackMovieAd == null)
        {
            Debug.Log ("_callbackMovieAdがNull!");
            return;
        }
        this._callbackMovieAd(isSuccess);
    }

    /// <summary>
    /// 飛び出し広告の表示がユーザーに選択されたことを通知して貰う
    /// </summary>
    /// <param name="isSuccessText">飛び出し広告を最後まで見たか</param>
    public void CheckShowHouseAd(string isSuccessText)
    {
        bool isSuccess = isSuccessText == "true";
        Debug.Log("CheckShowHouseAd : " + isSuccess);
        // IsWatchingMovieAD follows the result, so a declined house ad clears it.
        this._isWatchingMovieAd = isSuccess;
        if (isSuccess)
        {
            // Start sets _titleController to null, so it must be assigned again before a "true"
            // result arrives or this call throws NullReferenceException.
            this._titleController.ShowHouseAd();
        }
    }

    /// <summary>
    /// ムービー広告を再生する
    /// </summary>
    /// <param name="callback">ムービー広告再生完了時のコールバック</param>
    public void ShowMovieAd(Action<bool> callback)
    {
        // Only one callback is held; a second call before the first ad finishes replaces it, and
        // FinishedPlayingMovieAd invokes whichever is stored.
        this._callbackMovieAd = callback;
        this._isWatchingMovieAd = true;
        SingletonMonoBehaviour<BGMManager>.Instance.Pause();
        this._adPlugin.ShowMovieAd();
    }
}
