/*
 * Returns to the Title scene with a fade after the inherited click handling, first clearing the ad
 * pause state when the button is placed in the game screen.
 */
using UnityEngine;

/// <summary>
/// タイトル画面に戻るボタンを管理するクラス.
/// </summary>
public class BackTitleButtonAssistant : ButtonAssistant
{
    /// <summary>
    /// ボタンの位置.
    /// </summary>
    public enum Location
    {
        Game,
        Result,
        StageSelect
    }
    
    // ボタンの位置
    [SerializeField]
    private Location _location;
    

	// ボタン押下時処理
	override protected void OnClick()
    {
		// 共通処理
		base.OnClick ();
        
        // Only the Game placement touches ads; the Result and StageSelect placements skip this.
        if (_location == Location.Game)
        {
            SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false);
        }

		// タイトルシーンにフェードで遷移する
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Title");
	}
}
