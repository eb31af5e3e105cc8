/*
 * Pauses the game through the pause button, the resume button, or the app being suspended while no
 * movie ad plays, and shows the first child as the pause canvas. ChangeState freezes the time
 * scale and informs the game, ad and BGM managers. On resume it also resets the main pause button.
 * When the game ends, the canvas is hidden and the ad pause state cleared.
 */
using UnityEngine;
/// <summary>
/// ポーズ UI を管理するクラス.
/// </summary>
public class PauseUI : MonoBehaviour
{
	private GameObject _canvas;

    // メインポーズボタン
    [SerializeField]
    public UIButton mainPauseButton;
    
    // 再生/停止ボタンのアシスタント
    [SerializeField]
    private ButtonAssistant _pauseButtonAssistant;
    
    // 再開ボタンのアシスタント
    [SerializeField]
    private ButtonAssistant _resumeButtonAssistant;
    
    // 最初からボタンのアシスタント
    [SerializeField]
    private ButtonAssistant _resetButtonAssistant;
	

	void Awake()
	{
		// The first child must be the pause canvas; it starts hidden.
		_canvas = transform.GetChild(0).gameObject;
		_canvas.SetActive(false);

		_pauseButtonAssistant.onClick += () => {
			ChangeState(true);
		};
		_resumeButtonAssistant.onClick += () => {
			ChangeState(false);
		};
	}

    void Start()
    {
        SingletonMonoBehaviour<GameManager>.Instance.OnGameEnd += 
            (bool obj) => { 
            _canvas.SetActive(false); 
            SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false); };
    }
    
    /// <summary>
    /// ゲームの再始動.
    /// </summary>
    private void RestartGame()
    {
        GameDirection.Instance.Restart();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // A visible canvas means play is already paused, and a playing movie ad must not be
        // interrupted by the pause menu.
        if (pauseStatus == true 
            && _canvas.activeSelf == false
            && !SingletonMonoBehaviour<AdManager>.Instance.IsWatchingMovieAD)
        {
            ChangeState(true);
        }
    }

	private void ChangeState(bool isPause)
	{
		Time.timeScale = isPause ? 0 : 1;

		_canvas.SetActive(isPause);
		SingletonMonoBehaviour<GameManager>.Instance.SetPauseGame(isPause);
		SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(isPause);

		if (isPause)
        {
            SingletonMonoBehaviour<BGMManager>.Instance.Pause();
        }
		else
        {
            SingletonMonoBehaviour<BGMManager>.Instance.Resume();
            mainPauseButton.enabled = true;
            mainPauseButton.state = UIButtonColor.State.Normal;
        }
	}
}
