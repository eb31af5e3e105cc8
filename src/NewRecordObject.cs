using UnityEngine;

/// <summary>
/// The NEW RECORD mark: shown only when the last game set a new record.
/// </summary>
public class NewRecordObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.SetActive(CacheData.Entity.IsNewRecored);
	}
}
