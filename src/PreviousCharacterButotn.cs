/*
 * Button that only runs the base click handling and adds nothing.
 */
using UnityEngine;

public class PreviousCharacterButotn : ButtonAssistant {
	protected override void OnClick()
	{
		base.OnClick();
	}
}
