/*
 * Hooks the sibling Button's click in Awake, so each press plays the SE_Button sound and then
 * raises onClick. onClick starts with an empty handler, so raising it never needs a null check.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// uGUI ボタンの共通処理. 押すと SE を鳴らし、onClick を通知する.
/// </summary>
[RequireComponent(typeof(Button))]
public class ButtonAssistant : MonoBehaviour
{
	protected Button _button;

	public event Action onClick = () => { };

	protected virtual void Awake()
	{
		_button = GetComponent<Button>();
		_button.onClick.AddListener(OnClick);
	}

	protected virtual void Update()
	{
	}

	// ボタン押下時処理
	protected virtual void OnClick()
	{
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
		this.onClick();
	}
}
