/*
 * Wraps Unity scene loading in a fade. MoveSceneFade records the scene being left and the target,
 * may swap the target for "Load", and starts the fade-out. FadeOutEnd then loads the target, frees
 * unused assets and starts the fade-in. _isFading blocks a second transition until FadeOutEnd
 * runs, and each finished load is relayed as OnLoadedScene with its build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SceneNavigator : SingletonMonoBehaviour<SceneNavigator>
{
    private bool _isFading = false;
    private int _titleCount = 0;
    private FadeTransition _fadeTransition;
    private string _afterSceneName = string.Empty;
    private string _beforeSceneName = string.Empty;

    public bool IsFading
    {
        get { return this._isFading; }
    }
    public string BeforeSceneName
    {
        get { return this._beforeSceneName; }
    }
    public string CurrentSceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }
    public int CurrentSceneNo
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    public int TitleCount
    {
        get { return this._titleCount;}
    }

    public event Action OnFinishedFadeOut = () => { };
    public event Action<int> OnLoadedScene = _ => { };

    protected override void Init()
    {
        base.Init();
        this._fadeTransition = gameObject.AddComponent<FadeTransition>();

        SceneManager.sceneLoaded += this.OnSceneLoaded;
    }

	/// <summary>
	/// 画面を加算遷移する
	/// </summary>
    public void AddScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // 読み込み処理が完了する度に呼ばれる
		this.OnLoadedScene (scene.buildIndex);
    }

	private bool needToMoveLoadScene()
	{
		// ゲーム中かどうか
		if (UnityProjectSetting.Entity.GameType != GameType.LevelSelect) {
			return false;
		}

		int nowStageNo = CacheData.Entity.StageNo;

		// 最初のステージ、もしくは
		if(nowStageNo==1 || (nowStageNo -1) % (UnityProjectSetting.Entity.LoadStageNo-1) != 0)
		{
			// ロード間隔のステージNoでない場合は、ロード画面を経由しない
			return false;
		}

		if( !CurrentSceneName.AnyEqual("LevelSelect", "Result") )
		{
			return false;
		}

		if (CurrentSceneName == "Result" && !CacheData.Entity.IsClear) {
			// Resultシーン=リトライボタドンからロード画面以降を行わない
			return false;
		}


		// ロード画面を経由する
		return true;
	}

	/// <summary>
	/// フェードして次の画面に遷移する
	/// </summary>
	/// <param name="setSceneName">Scene名</param>
	public void MoveSceneFade (string setSceneName)
	{
		//シーン遷移中ならとりあえずリターン
		if (this._isFading) {
			return;
		}
		
		//シーン遷移中にする
		this._isFading = true;

		if (this.needToMoveLoadScene ()) {
			// ロードシーンに遷移する
			setSceneName = "Load";
		}
		// Scene名を保持する
		this._afterSceneName = setSceneName;
		this._beforeSceneName = this.CurrentSceneName;
        if(this._beforeSceneName == "Title")
        {
            //一回目と二回目のタイトル画面を初めてを判断するため
            this._titleCount++;
        }
        // フェードアウト開始
		this._fadeTransition.FadeOut();
	}
	
	/// <summary>
	/// フェードアウト処理が完了したイベント
	/// </summary>
	public void FadeOutEnd()
	{
		// Ignored unless MoveSceneFade has started a transition.
		if (!_isFading) {
			return;
		}

		// The time scale is reset before loading so the next scene does not start paused or
		// slowed.
		Time.timeScale = 1;

		this.OnFinishedFadeOut();

		//Scene名でシーンをロードする
		SceneManager.LoadScene (_afterSceneName);
		
		//メモリ解消
		Resources.UnloadUnusedAssets ();
		GC.Collect ();
		
		//シーン遷移を終了する
		this._isFading = false;
		
		//フェードイン開始
		this._fadeTransition.FadeIn();
	}
}
