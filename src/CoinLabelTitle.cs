using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 総取得コイン所持数ラベル.
/// </summary>
public class CoinLabelTitle : MonoBehaviour
{
	/// <summary>
	/// ラベルのフォーマット.
	/// </summary>
	[SerializeField]
	string _textFormat = "{0}";

	// Use this for initialization
	void Start()
	{
		// 所持コイン数を UI に反映
		UpdateText();
	}
	
	/// <summary>
	/// 所持コイン数を UI に反映する.
	/// </summary>
	protected void UpdateText()
	{
		// Called from Start; nothing in this class refreshes it when TotalCoin changes later.
		GetComponent<Text>().text = string.Format(_textFormat, UserData.TotalCoin);
	}
}
