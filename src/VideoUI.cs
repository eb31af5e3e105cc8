/*
 * Offers a continue-by-video prompt on the first child canvas. Yes freezes time, hides the native
 * ad and plays a movie ad. A completed view restarts play through GameDirection, while a failed
 * one restores time and ends the game. No ends the game at once. When the game ends, the canvas is
 * hidden and the ad pause state cleared.
 */
using UnityEngine;
/// <summary>
/// 動画広告UI.
/// </summary>
public class VideoUI : MonoBehaviour
{
	private GameObject _canvas;
    
    // はいボタンのアシスタント
    [SerializeField]
    private ButtonAssistant _yesButtonAssistant;
    
    // いいえボタンのアシスタント
    [SerializeField]
    private ButtonAssistant _noButtonAssistant;

	void Awake()
	{
		_canvas = transform.GetChild(0).gameObject;
        _canvas.SetActive(false);

        _yesButtonAssistant.onClick += () => {
            ContinueGame(true);
		};
		_noButtonAssistant.onClick += () => {
            ContinueGame(false);
		};
	}

    void Start()
    {
        SingletonMonoBehaviour<GameManager>.Instance.OnGameEnd += 
            (bool obj) => { 
            _canvas.SetActive(false); 
            SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false); };
    }
    
    private void ContinueGame(bool isPause)
    {
        Time.timeScale = isPause ? 0 : 1;
        
        // uGUIのUI要素、ネイティブ広告を隠す
        SingletonMonoBehaviour<AdManager>.Instance.ShowNativeAd(false);

		_canvas.SetActive(false);
        if (isPause)
        {
            SingletonMonoBehaviour<AdManager>.Instance.ShowMovieAd((isSuccess) =>
            {
                // Cleared before either branch, so PauseUI can again pause when the app is
                // suspended.
                SingletonMonoBehaviour<AdManager>.Instance.IsWatchingMovieAD = false;
                
                if (isSuccess)
                {
                    GameDirection.Instance.Restart();
                }
                else
                {
                    // 広告中に止めた時間を戻さないと、リザルトへの遷移待ちが進まない
                    Time.timeScale = 1;
                    SingletonMonoBehaviour<GameManager>.Instance.End(true);
                }
            });
        }
		else
        {
            // Declining ends the game without an ad; the time scale is already 1 here.
            SingletonMonoBehaviour<GameManager>.Instance.End(true);
        }
    }
}
