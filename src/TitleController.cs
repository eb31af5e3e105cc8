using UnityEngine;

/// <summary>
/// タイトル画面のコントローラー
/// </summary>
public class TitleController : MonoBehaviour
{
	void Start()
	{
		// 飛び出し広告の返事を受けるため、AdManager に渡す
		SingletonMonoBehaviour<AdManager>.Instance._titleController = this;
	}

	/// <summary>
	/// 飛び出し広告で選ばれた他のアプリの紹介ページを表示する
	/// </summary>
	public void ShowHouseAd()
	{
		SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowCommonWeb();
	}
}
