/*
 * Restores the time scale, then fades to the ModeSelect or LevelSelect scene according to the
 * project's game type; any other type leaves the scene unchanged.
 */
using UnityEngine;
/// <summary>
/// ステージ選択画面に戻るボタンを管理するクラス.
/// </summary>
public class ToStageSelectButtonAssistant : ButtonAssistant
{
	/// <summary>
	/// 押した時の処理.
	/// </summary>
	override protected void OnClick()
    {
		// 共通処理
		base.OnClick ();
			
		// ゲームタイプで差がでるので分岐する
		Time.timeScale = 1;
		if (UnityProjectSetting.Entity.GameType == GameType.ModeSelect)
        {
			SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("ModeSelect");
		}
		else if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect)
        {
			SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("LevelSelect");
		}
	}
}
