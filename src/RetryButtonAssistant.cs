/*
 * Replays by fading straight back into the game scene after the base click handling.
 */
using UnityEngine;

public class RetryButtonAssistant : ButtonAssistant {

	protected override void OnClick()
	{
		base.OnClick();

		// このまま、ゲームシーンへ
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
	}
}
