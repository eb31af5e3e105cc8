/*
 * Forwards each ad request by method name to the Android plugin object held by
 * CommonNativeManager, logging it first, and keeps no state of its own.
 */
using UnityEngine;

public class AdPlugin : NativePlugin
{
	/// <summary>
	/// ネイティブクラスを初期化する
	/// </summary>
	public void Init()
	{
		// Passes null and an empty string to the base NativePlugin initialiser; AdManager calls
		// this once, right after adding the component.
		this.Init(null, string.Empty);
	}

	/// <summary>
	/// 画面遷移後に広告を更新する
	/// </summary>
	/// <param name="scene">シーン番号</param>
	public void UpdateAdByScene(int scene)
	{
		Debug.Log ("UpdateAdByScene : " + scene);
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call ("updateAd", scene);
	}

	/// <summary>
	/// 飛び出し広告を表示する
	/// </summary>
	/// <param name="scene">選択している条件となるシーンを表す番号</param>
	/// <param name="playCount">ゲームをプレイした回数</param>
	public void ShowSplashAd(int scene, int playCount)
	{
		Debug.Log ("ShowSplashAd : " + scene);
		// Scene 0 (Title) makes the same native call as AddAdToLeaderBoard and drops playCount.
		// Any other number, in practice 4 from AdManager, sends showOptionalAd with the play
		// count.
		if (scene == 0) {
			SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call ("showOptionalAdRank");
		} else {
            SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call ("showOptionalAd", playCount);
		}
	}

	/// <summary>
	/// ネイティブ広告を表示する
	/// </summary>
	public void ShowNativeAd(bool isShow) {
		Debug.Log ("ShowNativeAd ");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showNativeAd", isShow);
	}
		
	/// <summary>
	/// リーダーボードに飛び出し広告を入れる
	/// </summary>
	public void AddAdToLeaderBoard()
	{
		Debug.Log ("AddAdToLeaderBoard");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call ("showOptionalAdRank");
	}

	/// <summary>
	/// 壁紙広告を表示する
	/// </summary>
	public void ShowWallAd()
	{
		Debug.Log ("ShowWallAd");
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call ("showWallAd");
	}

	/// <summary>
	/// 再生可能な広告があるかチェックし、表示する
	/// </summary>
	public void ShowMovieAd()
	{
		Debug.Log ("ShowMovieAd");
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call ("showMovieAd");
	}
}
