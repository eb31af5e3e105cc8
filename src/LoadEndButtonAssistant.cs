using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ロード画面からゲームシーンへ遷移するボタン.
/// </summary>
public class LoadEndButtonAssistant : ButtonAssistant
{
	private bool _isInteractable = true;

	/// <summary>
	/// ボタン押下時処理.
	/// </summary>
	override protected void OnClick()
	{
		base.OnClick ();
		// ゲームシーンにフェードで遷移する
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	override protected void Update()
	{
		// While non-interactable, base.Update is skipped as well as the Button being disabled.
		if( _isInteractable )
		{
			base.Update ();
		}
	}

	/// <summary>
	/// 外部から操作不能にする.
	/// </summary>
	/// <param name="isInteractable">If set to <c>true</c> is interactable.</param>
	public void ChangeInteractable( bool isInteractable )
	{
		_isInteractable = isInteractable;
		_button.interactable = isInteractable;
		ColorBlock colorBlock = _button.colors;

		if( isInteractable )
		{
			// disabledColor multiplies the graphic's colour. White leaves it unchanged, and 0.2
			// grey dims the locked button to a fifth of its brightness.
			colorBlock.disabledColor = Color.white;
		}
		else
		{
			colorBlock.disabledColor = new Color( 0.2f, 0.2f, 0.2f );
		}
	
		_button.colors = colorBlock;
	}
}
