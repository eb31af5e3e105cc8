using UnityEngine;

/// <summary>
/// Plays the BGM for each scene: 1 for in-game, 2 for result, anything else for the title.
/// </summary>
public class AutoBGMSwitcher : MonoBehaviour
{
	private void Start()
	{
		// Delays the first switch by 0.01 s, then follows every later scene load through
		// OnLoadedScene by the active scene, so an additive StageN keeps the game's track.
		StartCoroutine(this.DelayMethod(0.01f, () =>
		{
			this.ChangeBGM(SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneNo);
		}));

		SingletonMonoBehaviour<SceneNavigator>.Instance.OnLoadedScene += _ => this.ChangeBGM(SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneNo);
	}

	private void ChangeBGM(int sceneNo)
	{
		if(sceneNo == SceneNo.GAME)
		{
			BGMManager.Instance.PlayBGM("BGM_InGame");
		}
		else if(sceneNo == SceneNo.RESULT)
		{
			BGMManager.Instance.PlayBGM("BGM_Result");
		}
		else
		{
			BGMManager.Instance.PlayBGM("BGM_Title");
		}
	}
}
