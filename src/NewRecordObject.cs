using UnityEngine;

/// <summary>
/// Has no behaviour of its own, because Start is empty.
/// </summary>
public class NewRecordObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
}
