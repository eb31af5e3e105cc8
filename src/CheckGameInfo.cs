using UnityEngine;

public class CheckGameInfo : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Ball 1 is unlocked on every title visit, so the first ball stays selectable.
		UserData.setUnLockBall (1, true);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
