using UnityEngine;

/// <summary>
/// Load から Game へはそのまま遷移（ロード画面、フェードなど不要のため）
/// その際に破棄されないようにするフラグの役割を果たす
/// </summary>
public class LoadSceneBack : MonoBehaviour
{
	void Start ()
    {
		// The object is kept only when it starts in the Load scene; anywhere else it removes
		// itself at once.
		if( SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName != "Load" )
        {
			DestroyImmediate( gameObject );
		}
	}
}
