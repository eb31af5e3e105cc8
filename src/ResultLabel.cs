/*
 * Writes the last game's score into a UI Text once, using _textFormat.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultLabel : MonoBehaviour {

	[SerializeField] string _textFormat = "{0}";

	// Use this for initialization
	void Start () {
		GetComponent<Text>().text = string.Format(_textFormat, CacheData.Entity.CurrentScore);
	}
}
