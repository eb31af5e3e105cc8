/*
 * Creates a persistent root object before the first scene loads. Its Init resets the time scale
 * and targets 60 fps. It then builds child objects that hold the scene navigator, both audio
 * managers and the native service managers. UserData is saved after each scene fade-out, on app
 * pause and on quit.
 */
using UnityEngine;

public class MainManager : SingletonMonoBehaviour<MainManager>
{
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	private static void CreateSelf()
	{
		new GameObject("MainManager", typeof(MainManager));
	}

	protected override void Init()
	{
		base.Init();
		DontDestroyOnLoad(gameObject);
		Time.timeScale = 1.0f;
		Application.targetFrameRate = 60;

		var sceneNavigator = this.gameObject.CreateChild("SceneNavigator");
		sceneNavigator.AddComponent<SceneNavigator>();

		var audioManager = this.gameObject.CreateChild("AudioManager");
		audioManager.AddComponent<BGMManager>();
		audioManager.AddComponent<SEManager>();

		var nativeManager = this.gameObject.CreateChild("NativeManager");
		nativeManager.AddComponent<CommonNativeManager>();
		nativeManager.AddComponent<RankingManager>();
		nativeManager.AddComponent<ShareManager>();
		nativeManager.AddComponent<AdManager>();

        SceneNavigator.Instance.OnFinishedFadeOut += UserData.Save;
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// pauseStatus is true when the app goes to the background, so the data is saved then and
		// not on resume.
		if (pauseStatus)
		{
			UserData.Save();
		}
	}

	private void OnApplicationQuit()
	{
		UserData.Save();
	}
}
