/*
 * Draws a full-screen black overlay whose alpha rises during a fade-out and falls during a
 * fade-in, driven by a small state machine. FadeOut starts drawing, and Update raises alpha until
 * it reaches 1. It then notifies the SceneNavigator on the same GameObject and waits for FadeIn.
 * FadeIn lowers alpha to 0 and stops drawing. Timing uses unscaled time, so a zero time scale does
 * not stall the fade.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// シーン遷移時のフェードを管理するクラス.
/// </summary>
public class FadeTransition : MonoBehaviour
{
	// フェード中のステータス
	private enum Status{
		WaitFadeOut,	// フェードアウトのリクエストを待つ
		FadeOut,	// フェードアウト中
		WaitFadeIn, // フェードインを待つ
		FadeIn,	// フェードイン中
	}
	/// <summary>
	/// Seconds per full fade; at 60 fps each frame adds about 0.0167 / 0.2 ≈ 0.083 alpha, so about
	/// twelve frames reach opaque.
	/// </summary>
	public const float FADE_TIME = 0.2f;
	
	private Status _status;
	private Texture2D _blackTexture;
	private float _fadeAlpha;
    private bool _isFading;
    

	private IEnumerator CreateBlackTexture(){
		_blackTexture = new Texture2D(32,32,TextureFormat.RGB24, false);
		yield return new WaitForEndOfFrame();
		_blackTexture.ReadPixels(new Rect(0.0f, 0.0f, 32,32), 0, 0, false);
		_blackTexture.SetPixel(0, 0, Color.white);
		_blackTexture.Apply();
	}
	/// <summary>
	/// フェードインのリクエスト.
	/// </summary>
	public void FadeIn(){
		_status = Status.FadeIn;
	}
    
	/// <summary>
	/// フェードイン終了.
	/// </summary>
	private void FadeInEnd(){
		_isFading = false;
		_status = Status.WaitFadeOut;
	}
    
	/// <summary>
	/// フェードアウトのリクエスト.
	/// </summary>
	public void FadeOut(){
        _isFading = true;
		_fadeAlpha = 0;
		_status = Status.FadeOut;
	}
    
	/// <summary>
	/// フェードアウト終了.
	/// </summary>
	private void FadeOutEnd(){
		_status = Status.WaitFadeIn;

		// フェードアウト終了の通知を送る
		GetComponent<SceneNavigator>().FadeOutEnd();
	}

    void Update()
    {
        if (!_isFading)
        {
            return;
        }
        
		// Alpha may overshoot 1, or drop under 0, before the end handler switches status, which
		// stops this branch.
		if (_status == Status.FadeOut && _fadeAlpha != 1)
        {
            // フェードアウト実行中で、アルファ値が 1:不透明 でなければ
			_fadeAlpha += (Time.unscaledDeltaTime / FADE_TIME);	// 不透明度を上げていく
			if (_fadeAlpha >= 1)
            {
				FadeOutEnd();
			}
		}
		else if (_status == Status.FadeIn && _fadeAlpha != 0)
        {
            // フェードイン実行中で、アルファ値が 0:透明 でなければ
			_fadeAlpha -= (Time.unscaledDeltaTime / FADE_TIME);	// 不透明度を下げていく
			if (_fadeAlpha <= 0)
            {
				FadeInEnd();
			}
		}
	}
    
	void OnGUI()
    {
        if (!_isFading)
        {
            return;
        }
        
        // The coroutine assigns the texture before its first yield, so it starts only once; the
        // screen pixels are read at the end of the frame.
        if (_blackTexture == null)
        {
			StartCoroutine("CreateBlackTexture");
		}
		// Unity謹製のなぞGUIクラスを使って上からテクスチャは貼らないといけないらしい
		// なんとも安っぽい方法だなあ・・・
		GUI.color = new Color(0.0f, 0.0f, 0.0f, _fadeAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _blackTexture);
	}
}
