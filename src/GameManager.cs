/*
 * Holds the score and coin count of one play, drives its start, pause and end, and writes the
 * results into UserData and CacheData. Changes are announced through OnChangeScore and
 * OnChangeCoin. End does its work once per play: it raises the play count, stores high scores,
 * reports to the ranking, fades the music and moves to Result after one second.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
    private bool _isPlayingGame;
    public UILabel _ScoreLabel;
    public UILabel _CoinLabel;
    private bool _isPauseGame;
    private int _score;
    private int _coin;
    public event Action<bool> OnGameEnd = _ => { };
    public event Action<int> OnChangeScore = _ => { };
    public event Action<int> OnChangeCoin = _ => { };
 
    /// <summary>
    /// ゲーム中かどうか
    /// </summary>
    public bool IsPlayingGame { get { return this._isPlayingGame; } }
    /// <summary>
    /// ポーズ中かどうか
    /// </summary>
    public bool IsPauseGame { get { return this._isPauseGame; } }

    protected override void Init()
    {
        base.Init();

        this._isPlayingGame = false;

        CacheData.Entity.IsClear = false;
    }

    public void Start()
    {
        this._coin = UserData.TotalCoin;
        this._CoinLabel.text = this._coin.ToString();

        // 新ロジックは、画面毎に1シーンのみ存在する
        if (UnityProjectSetting.Entity.GameType != GameType.Mini) {
			string sceneName = SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName;
            // In "Game" the stage is loaded additively from CacheData, so StageNo 3 adds "Stage3".
            // When a stage scene is active, the number is parsed back from its name: "Stage12"
            // sets StageNo 12, and a name of any other form makes Int32.Parse throw.
            if( sceneName == "Game" )
            {
                SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene ("Stage"+CacheData.Entity.StageNo.ToString());
            }else{
                CacheData.Entity.StageNo = Int32.Parse(sceneName.Substring("Stage".Length));
            }
		}
    }
    #region "プレイスコア"

    public void AddScore(int score)
    {
        _score += score;
        _ScoreLabel.text = _score.ToString();
        this.OnChangeScore(this._score);
    }

    public void SetScore(int score)
    {
        // Unlike AddScore, this neither updates the label nor raises OnChangeScore; SetCoin
        // likewise skips the label and the sound.
        _score = score;
    }

    public int GetScore()
    {
        return _score;
    }

    #endregion
    #region "プレイコイン"

    public void AddCoin(int coin)
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE ("SE_Coin", 0f, 1f, 1f);
        _coin += coin;
        _CoinLabel.text = _coin.ToString();
        this.OnChangeCoin(this._coin);
    }

    public void SetCoin(int coin)
    {
        _coin = coin;
        this.OnChangeCoin(this._coin);
    }

    public int GetCoin()
    {
        return _coin;
    }

    #endregion
    #region "ゲームの開始処理"
    public void Begin()
    {
        // StartGame runs only once the 0.2 s tween to the origin completes.
        this.transform.DOMove(new Vector3(0f, 0f, 0f), 0.2f)
            .OnComplete(() =>
            {
                StartGame();
            });
    }

    /// <summary>
    /// ゲームを始める
    /// </summary>
    public void StartGame()
    {
        this._isPlayingGame = true;
        this._isPauseGame = false;
        UserData.setCurrentDateTime();
        BallBehaviour.Instance.ActiveBall();
    }
    /// <summary>
    /// ゲームを休止する
    /// </summary>
    public void SetPauseGame(bool isPause)
    {
        if (!isPause)
        {
            // On resume the pause flag stays true until the 0.2 s tween finishes, while the
            // play-time clock restarts at once.
            this.transform
                .DOMove(new Vector3(0f, 0f, 0f), 0.2f)
                .OnComplete(() =>
                {
                    this._isPauseGame = false;
                });
            UserData.setCurrentDateTime();

        }
        else
        {
            this._isPauseGame = true;
            // Pausing adds UserData.getTotalSecond() to the stored play time; StartGame and resume
            // both call setCurrentDateTime beforehand.
            UserData.setTotalSecondPlayGame(UserData.getTotalSecondPlayGame() + UserData.getTotalSecond());
        }
    }
    #endregion

    #region "ゲームの終了"
    /// <summary>
    /// ゲームの終了処理
    /// </summary>
    public void End(bool isClear)
    {
        // A repeated call, or one before StartGame, does nothing, so the play count and records
        // change once per play.
        if (!this._isPlayingGame)
        {
            return;
        }

        UserData.setFirstTime();
        UserData.PlayCount++;

        this._isPlayingGame = false;

        UserData.setTotalSecondPlayGame(UserData.getTotalSecondPlayGame() + UserData.getTotalSecond());

        //backGroundManager.cs用にゲーム終了メソッドを作成
        this.OnGameEnd(isClear);

        if(UnityProjectSetting.Entity.GameType == GameType.LevelSelect)
        {
            // Clearing stage 7 gives a score of 7, and a failed stage gives 0; this happens after
            // OnGameEnd has been raised.
            this._score = (isClear) ? CacheData.Entity.StageNo : 0;
        }

		var currentHighScore = 0;
		if( UnityProjectSetting.Entity.GameType == GameType.ModeSelect ) {
			var stageKey = CacheData.Entity.StageNo.ToString ();
			currentHighScore = UserData.HighScoreDict.GetValueOrDefault (stageKey, 0);
			UserData.HighScoreDict [stageKey] = this._score > currentHighScore ? this._score : currentHighScore;
			//ランキング送信
			SingletonMonoBehaviour<RankingManager>.Instance.ReportScore (CacheData.Entity.StageNo, _score);
		} else {
			currentHighScore = UserData.HighScore;
			UserData.HighScore = this._score > currentHighScore ? this._score : currentHighScore;
			//ランキング送信
			SingletonMonoBehaviour<RankingManager>.Instance.ReportScore (_score);
		}

        UserData.TotalCoin = this._coin;

		// currentHighScore still holds the old best. With an old best of 50, a score of 80 is a
		// new record, while a score equal to the old best is not.
		var isNewRecord = this._score > currentHighScore;
		if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect && isNewRecord) {
			SingletonMonoBehaviour<CommonNativeManager>.Instance.ReportClearStageNo (CacheData.Entity.StageNo);
		}

        CacheData.Entity.IsNewRecored = isNewRecord;
        CacheData.Entity.IsClear = isClear;
        CacheData.Entity.CurrentScore = this._score;

        SingletonMonoBehaviour<BGMManager>.Instance.FadeOutBGM (string.Empty);

		StartCoroutine (this.DelayMethod (1f, () => {
			SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade ("Result");
		}));
    }
    #endregion




    #region "ビデオ広告"
    /// <summary>
    /// リワード広告動画終了後
    /// </summary>
    public void OnFinishVideoReward()
    {
        // Adds 20 to both the play's coins and the saved total, without updating the label or
        // raising OnChangeCoin.
        this._coin += 20;
        UserData.TotalCoin += 20;
    }
    #endregion
}
