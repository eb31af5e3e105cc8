/*
 * Configures one ball slot in a collection grid from saved user data. Locked slots get a stone
 * frame and a hidden ball, and unlocked ones show their ball sprite. The slot matching the last
 * used ball shows its selected icon. Clicking an unlocked slot clears the grid's selection icons
 * and saves that ball as current and last used.
 */
using UnityEngine;

public class CollectionButton : MonoBehaviour
{
	[SerializeField]
	private int _ballFrameIndex;
    

	// Use this for initialization
	void Start ()
	{
		// Index 0 skips all setup, leaving the slot as authored.
		if (_ballFrameIndex != 0)
		{
			bool isUnlock = UserData.isUnlockBall(_ballFrameIndex);
			var lastBall = UserData.getLastUseBall ();
			// For index 3 this yields main_ball_3.
			string ballFrame = string.Format("main_ball_{0}", _ballFrameIndex);
			if (!isUnlock) {
				string stoneFrame = "select_frame_2";
				UISprite fromSprite = this.GetComponent<UISprite>();
				fromSprite.spriteName = stoneFrame;
				UIButton button = this.GetComponent<UIButton>();
				// All three button states use the stone frame, so a locked slot looks the same
				// when hovered or pressed.
				button.normalSprite = stoneFrame;
				button.hoverSprite = stoneFrame;
				button.pressedSprite = stoneFrame;
			}
			UISprite[] childSprites = this.GetComponentsInChildren<UISprite>();
			foreach (UISprite child in childSprites) {
				if (child.name == "BallFrame") {
					if(isUnlock)
					{
						child.alpha = 255;
						child.spriteName = ballFrame;
					}
					else child.alpha = 0;
				}
				if (child.name == "SelectedIcon") {
					if (lastBall == _ballFrameIndex) {
						child.alpha = 255;
					} else {
						child.alpha = 0;
					}
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnBallFrameClick()
	{
		SEManager.Instance.PlaySE("SE_Button",0f);
		UISprite[] childSprites = this.GetComponentsInChildren<UISprite>();
		bool isUnlock = UserData.isUnlockBall(_ballFrameIndex);
		foreach (UISprite child in childSprites) {
			if (child.name == "SelectedIcon") {
				if (isUnlock) {
					MainGridController.Instance.disableCurrentSelection ();
					UserData.setCurrentBall (_ballFrameIndex);
					UserData.setLastUseBall (_ballFrameIndex);
					child.alpha = 255;
				} else {
					child.alpha = 0;
				}
			}
		}
	}

	/// <summary>
	/// シーンを戻る
	/// </summary>
	public void OnBackToPrevSceneClick()
	{
		SEManager.Instance.PlaySE("SE_Button",0f);
		string prevScene = SceneNavigator.Instance.BeforeSceneName;
		SceneNavigator.Instance.MoveSceneFade(prevScene);
	}
}
