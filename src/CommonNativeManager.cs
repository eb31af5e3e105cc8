/*
 * Holds one Android plugin object, created in Init from the bundle identifier plus
 * ".CommonPlugin", and forwards calls to it by Java method name. RankingManager and ShareManager
 * reach the same object through CommonAndroidPlugin, so this object's Init must have run before
 * they call it.
 */
using UnityEngine;

/// <summary>
/// 共通のネイティブプラグインを持ち、広告以外の共通処理を呼び出す.
/// </summary>
public class CommonNativeManager : SingletonMonoBehaviour<CommonNativeManager>
{
	private AndroidJavaObject _commonAndroidPlugin;

	/// <summary>
	/// 共通のネイティブプラグイン. AdPlugin もこれを通して呼び出す.
	/// </summary>
	public AndroidJavaObject CommonAndroidPlugin { get { return this._commonAndroidPlugin; } }

	protected override void Init()
	{
		base.Init();
		this._commonAndroidPlugin = new AndroidJavaObject(PlayerSettingsValue.BUNDLE_IDENTIFIER + ".CommonPlugin");
	}

	/// <summary>
	/// 他のアプリの紹介ページを表示する
	/// </summary>
	public void ShowCommonWeb()
	{
		this._commonAndroidPlugin.Call("showCommonWeb");
	}

	/// <summary>
	/// クリアしたステージ番号を送る
	/// </summary>
	public void ReportClearStageNo(int stageNo)
	{
		this._commonAndroidPlugin.Call("reportClearStageNo", stageNo);
	}
}
