using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ゲーム中に所持しているコインラベルを管理するクラス.
/// </summary>
[ExecuteInEditMode]
public class GameCoinLabel : MonoBehaviour
{
	/// <summary>
	/// ラベルのテキストのフォーマット.
	/// 小数点以下の桁数は、得点計算時に決まるので変更不可.
	/// </summary>
	[SerializeField]
	string _textFormat = "{0}";

	// Use this for initialization
	void Start ()
    {
        // Shows 0 until GameManager raises OnChangeCoin. Later values arrive only through that
        // event.
        UpdateText(0);
		SingletonMonoBehaviour<GameManager>.Instance.OnChangeCoin += UpdateText;
	}

    /// <summary>
    /// 所持コイン数を UI に反映.
    /// </summary>
    /// <param name="coin">反映する所持コイン数.</param>
    private void UpdateText(int coin)
    {
        GetComponent<Text>().text = string.Format(_textFormat, coin);
    }
}
