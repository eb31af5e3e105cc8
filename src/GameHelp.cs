/*
 * Shows the help canvas when the previous scene was Title, and starts the game directly when the
 * previous scene is one of those listed; GameStart begins play from the help and hides it.
 */
using UnityEngine;
/// <summary>
/// ゲーム内のヘルプを管理するクラス.
/// </summary>
public class GameHelp : MonoBehaviour
{
    public static GameHelp Instance;

    // Use this for initialization
	void Start ()
    {
        Instance = this;
        
        // タイトルから遷移してきた場合は、ヘルプを表示する
		if (SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName.AnyEqual("Title"))
        {
            GetComponent<Canvas>().enabled = true;
        }
        
        // Title is not in this list, so arriving from Title waits for GameStart.
        if (SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName.AnyEqual("", "Game", "Result", "LevelSelect", "Load", "ModeSelect"))
        {
			SingletonMonoBehaviour<GameManager>.Instance.Begin();
        }
	}
    
    /// <summary>
    /// ゲーム開始時の処理.
    /// </summary>
    public void GameStart()
    {
        // 開始処理
        SingletonMonoBehaviour<GameManager>.Instance.Begin();
        
        // 自身をオフにする
        gameObject.SetActive(false);
    }
}
