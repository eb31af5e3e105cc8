/*
 * Button that fades to the gacha scene after the base click handling.
 */
using UnityEngine;

public class GachaAssitant : ButtonAssistant {
	protected override void OnClick()
	{
		base.OnClick();
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("GachaScene");
	}
}
