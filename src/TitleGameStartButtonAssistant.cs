/*
 * Title start button that picks the next scene by game type: Mini goes straight to Game,
 * ModeSelect to ModeSelect and LevelSelect to LevelSelect. Any other type does nothing beyond the
 * base click handling.
 */
using UnityEngine;

/// <summary>
/// ゲームスタートボタン
/// </summary>
public class TitleGameStartButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();
		// ミニ版ならゲーム、本家ならレベルセレ、DLCならモードセレ
		if (UnityProjectSetting.Entity.GameType == GameType.Mini) 
		{
			SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
		} 
		else if (UnityProjectSetting.Entity.GameType == GameType.ModeSelect) 
		{
			SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("ModeSelect");
		}
		 else if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect)
		{
			SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("LevelSelect");
		}
    }
}
