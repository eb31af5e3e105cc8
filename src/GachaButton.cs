using UnityEngine;

/// <summary>
/// Click handlers for the gacha screen; the back and close handlers play the button sound first.
/// </summary>
public class GachaButton : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	/// <summary>
	/// 一つ前の画面へ戻る
	/// </summary>
	public void OnBackToPrevSceneClick(){
		//SEを再生
		SEManager.Instance.PlaySE("SE_Button");

		//一つ前の画面情報取得
		string beforeScene = SceneNavigator.Instance.BeforeSceneName;

		//一つ前の画面へ戻る
		SceneNavigator.Instance.MoveSceneFade(beforeScene);
	}

	/// <summary>
	/// ガシャ結果を閉じる
	/// </summary>
	public void OnCloseResultClick(){
		//SEを再生
		SEManager.Instance.PlaySE("SE_Button");

		//ガシャ被排出ポップアップ破棄
		GachaController.Instance.closeResult();
	}

	/// <summary>
	/// ガシャの本体をクリックした時に呼ばれる
	/// </summary>
	public void OnGachaBodyClick(){
		// Starts the machine without playing the button sound.
		GachaController.Instance.playGachaMachine();
	}

}
