using UnityEngine;

public class TitleRecordLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The high score is read once at Start and does not follow later changes.
		GetComponent<UILabel>().text = "Best " + UserData.HighScore  + "";
	}
}
