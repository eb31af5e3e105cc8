using UnityEngine;
/// <summary>
/// Tweet する Button.
/// </summary>
public class TweetButtonAssistant : ButtonAssistant
{
	[SerializeField]
	ShareLocation _location;

	/// <summary>
	/// 押す.
	/// </summary>
	override protected void OnClick()
	{
		// 効果音
		base.OnClick ();		

		// Passes the Inspector-set _location to ShareManager.Tweet unchanged.
		SingletonMonoBehaviour<ShareManager>.Instance.Tweet(_location);
	}
}
