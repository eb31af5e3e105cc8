/*
 * Button that fades to the ball selection scene after the base click handling.
 */
using UnityEngine;

public class SelectBallAssistant : ButtonAssistant {
	protected override void OnClick()
	{
		base.OnClick();
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("SelectBallScene");
	}
}
