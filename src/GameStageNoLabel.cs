using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ステージ番号ラベル.
/// </summary>
[ExecuteInEditMode]
public class GameStageNoLabel : MonoBehaviour
{
	/// <summary>
	/// ラベルのテキストのフォーマット.
	/// </summary>
	[SerializeField]
	string _textFormat = "{0}";

	/// <summary>
	/// D2 pads the stage number to two digits. Stage 7 shows "07", and stage 123 keeps all three
	/// digits.
	/// </summary>
	void Start()
	{
		// 現在のステージ番号を UI に反映
		UpdateText();
	}

	/// <summary>
	/// ステージ番号を UI に反映.
	/// </summary>
	private void UpdateText()
	{
		// テーブル上に並ぶ数値なので、0詰め2桁
		GetComponent<Text>().text = string.Format(
            _textFormat, 
            CacheData.Entity.StageNo.ToString("D2"));
	}
}
