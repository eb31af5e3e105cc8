/*
 * A button that, after the base click handling, starts the game through GameHelp.
 */
using UnityEngine;

public class HelpLayerAssistant : ButtonAssistant
{
    void Start()
    {

    }

    protected override void OnClick()
    {
        base.OnClick();
        GameHelp.Instance.GameStart();
    }
}
