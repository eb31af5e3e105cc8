/*
 * Advances the cached stage number by one, then fades back into the game scene.
 */
using UnityEngine;

public class NextLevelButtonAssistant : ButtonAssistant {
	protected override void OnClick()
	{
		base.OnClick();

		// お次はゲームシーンへ
		CacheData.Entity.StageNo ++;
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
	}
}
