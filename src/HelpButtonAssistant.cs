/*
 * After the base click handling, updates the ad for title help, hides the main canvas and shows
 * the help canvas.
 */
using UnityEngine;

/// <summary>
/// ヘルプボタン
/// </summary>
public class HelpButtonAssistant : ButtonAssistant
{
	[SerializeField]GameObject _mainCanvas;
	[SerializeField]GameObject _helpCanvas;

    protected override void OnClick()
    {
        base.OnClick();

        // ヘルプを出現されるぜ
		SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithTitleHelp();
		_mainCanvas.SetActive(false);
		_helpCanvas.SetActive(true);
    }
}
