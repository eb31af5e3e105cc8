/*
 * Runs one round. While GameManager reports playing and not paused, it counts time until the limit
 * passes, then waits for GroundBehaviour to report the ball on the ground. At that point it either
 * opens the continue video UI with a native ad or ends the game through GameManager. ChangeGoal
 * scores a pass and swaps which side's goal triggers are active. Restart clears the timer and
 * flags so play can go on with the score kept.
 */
using UnityEngine;

/// <summary>
/// ゲームのルール. 狙うゴール、ゴールの通過、制限時間とゲームの終わりを扱う.
/// </summary>
public class GameDirection : MonoBehaviour
{
	public static GameDirection Instance;

	[SerializeField] private GameObject _leftGoal;
	[SerializeField] private GameObject _rightGoal;
	[SerializeField] private VideoUI _videoUI;

	// 制限時間（秒）
	[SerializeField] private float _timeLimit = 30f;

	// ゴールの上・中・下を通ったか. GoalBehaviour がセットする
	public bool CollideTop;
	public bool CollideMiddle;
	public bool CollideBottom;

	// 次の着地でボールを押すか. GroundBehaviour が押してから戻す
	public bool IsChangeDirection;

	private int _activeGoal = 1;
	private bool _isEndGame;
	private bool _isFinished;
	private float _playTime;

	/// <summary>
	/// 次に狙うゴール. 1 = 右, -1 = 左
	/// </summary>
	public int ActiveGoal { get { return this._activeGoal; } }

	/// <summary>
	/// 制限時間が過ぎたか
	/// </summary>
	public bool IsEndGame { get { return this._isEndGame; } }

	void Start()
	{
		Instance = this;
		UpdateGoals();
	}

	void Update()
	{
		var gameManager = SingletonMonoBehaviour<GameManager>.Instance;
		if (!this._isEndGame)
		{
			// プレイ中でポーズしていない間だけ時間を数える
			if (gameManager.IsPlayingGame && !gameManager.IsPauseGame)
			{
				this._playTime += Time.deltaTime;
				// With the default limit of 30, the frame that takes play time from 29.98 to 30.01
				// ends the round; a limit of 0 ends it on the first counted frame.
				this._isEndGame = this._playTime >= this._timeLimit;
			}
			return;
		}

		// 時間切れの後、ボールが地面に着いたら一度だけ終わらせる
		if (this._isFinished || !GroundBehaviour.Instance.IsCollisionGround)
		{
			return;
		}
		// Set before either branch, so later frames, with the video UI open or the game already
		// ended, stop at the check above and do nothing.
		this._isFinished = true;

		// 動画広告があればコンティニューを聞く
		if (SingletonMonoBehaviour<AdManager>.Instance.IsPreparedMovieAd)
		{
			this._videoUI.transform.GetChild(0).gameObject.SetActive(true);
			SingletonMonoBehaviour<AdManager>.Instance.ShowNativeAd(true);
		}
		else
		{
			gameManager.End(true);
		}
	}

	/// <summary>
	/// ゴールを通った. 得点とコインを足し、反対のゴールを狙わせる
	/// </summary>
	public void ChangeGoal()
	{
		CollideTop = CollideMiddle = CollideBottom = false;
		SingletonMonoBehaviour<GameManager>.Instance.AddScore(1);
		SingletonMonoBehaviour<GameManager>.Instance.AddCoin(1);
		// Negating swaps 1 and -1: starting at 1, a pass through the right goal makes the left one
		// the target.
		this._activeGoal = -this._activeGoal;
		IsChangeDirection = true;
		UpdateGoals();
	}

	/// <summary>
	/// 動画広告を見た後、スコアはそのままでプレイを続ける
	/// </summary>
	public void Restart()
	{
		Time.timeScale = 1;
		this._isEndGame = false;
		this._isFinished = false;
		this._playTime = 0;
		CollideTop = CollideMiddle = CollideBottom = false;
		// ボールは空中に戻るので地面から離れる
		GroundBehaviour.Instance.IsCollisionGround = false;
		BallBehaviour.Instance.Restart();
	}

	// 狙うゴールの判定だけを有効にする
	private void UpdateGoals()
	{
		// Passing true also finds inactive children, so goals switched off by an earlier call can
		// be switched back on.
		foreach (var goal in this._rightGoal.GetComponentsInChildren<GoalBehaviour>(true))
		{
			goal.gameObject.SetActive(this._activeGoal == 1);
		}
		foreach (var goal in this._leftGoal.GetComponentsInChildren<GoalBehaviour>(true))
		{
			goal.gameObject.SetActive(this._activeGoal == -1);
		}
	}
}
