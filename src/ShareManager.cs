/*
 * Fills the location's share format from the project settings with the current score, appends the
 * tag, and passes the text with the store URL to the plugin's share method.
 */
using UnityEngine;

/// <summary>
/// シェアを扱う
/// </summary>
public class ShareManager : SingletonMonoBehaviour<ShareManager>
{
	/// <summary>
	/// 場所に合った文章にスコアとタグをつけ、ストアURLと一緒にシェアする
	/// </summary>
	public void Tweet(ShareLocation location)
	{
		var setting = UnityProjectSetting.Entity;
		var text = string.Format(setting.ShareFormatDict[location], CacheData.Entity.CurrentScore) + setting.Tag;
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("share", text, setting.StoreURL);
	}
}
