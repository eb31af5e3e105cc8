/*
 * Gives each child sprite not named "GachaBody" a random tilt once, stored in _tilts, and on every
 * Space press wobbles those sprites and eases them back to that tilt.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class GachaBallScript : MonoBehaviour {

	/// <summary>
	/// Filled only in Start, so sprites added later fall back to their current rotation.
	/// </summary>
	private Dictionary<UISprite, float> _tilts = new Dictionary<UISprite, float>();


	void Start () {

		UISprite[] comps = GetComponentsInChildren<UISprite>();

		foreach(UISprite cp in comps){
			if (cp.name != "GachaBody")
			{
				// Tilt between 0 and 180 degrees about z.
				float rotateValue = Random.Range(0f, 180f);
				cp.transform.rotation = Quaternion.Euler(0f, 0f, rotateValue);
				_tilts[cp] = rotateValue;

			}
		}
	}
	

	void Update () {
		if (Input.GetKeyDown(KeyCode.Space)) {
			UISprite[] comps = GetComponentsInChildren<UISprite>();

			foreach(UISprite child in comps){
				if (child.name != "GachaBody")
				{					
					float rotateValue1 = Random.Range(-10f, 10f);
					float rotateValue2 = Random.Range(-10f, 10f);

					// The last step returns to the tilt from Start, even when pressed mid-wobble;
					// the two wobble angles are absolute, not offsets from it.
					float currentRotateValue = _tilts.GetValueOrDefault(child, child.transform.rotation.eulerAngles.z);

					// Each 0.5-second step starts in the previous one's OnComplete, so a wobble
					// takes 1.5 seconds.
					child.transform.DORotate (new Vector3 (0f, 0f, rotateValue1), 0.5f).OnComplete (delegate {
						child.transform.DORotate (new Vector3 (0f, 0f, rotateValue2), 0.5f).OnComplete (delegate {
							child.transform.DORotate (new Vector3 (0f, 0f, currentRotateValue), 0.5f);
						});
					});


				}
			}
		}
	}
}
