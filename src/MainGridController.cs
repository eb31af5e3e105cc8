using UnityEngine;

public class MainGridController : MonoBehaviour
{
	public static MainGridController Instance;

	// Use this for initialization
	void Start ()
	{
		// Instance stays null until this Start runs; the last grid to start wins.
		Instance = this;
	}

	public void disableCurrentSelection()
	{
		// Inactive children are skipped by the default GetComponentsInChildren.
		UISprite[] selectedIcons = this.GetComponentsInChildren<UISprite>();
		foreach (UISprite icon in selectedIcons) {
			if (icon.name == "SelectedIcon") {
				icon.alpha = 0;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
