using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ハイスコアラベル.
/// </summary>
public class BestLabel : MonoBehaviour
{
	[SerializeField] string _textFormat = "{0}";

	// Use this for initialization
	void Start()
	{
		GetComponent<Text>().text = string.Format(_textFormat, UserData.HighScore);
	}
}
