/*
 * Wall-ad button that hides itself in Awake and stays hidden until something activates it; a click
 * shows the wall ad through AdManager.
 */
using UnityEngine;

/// <summary>
/// 広告壁ボタン
/// </summary>
public class TitleAdButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private GameObject _houseAdButton;

    protected override void Awake()
    {
        base.Awake();

        // 広告を表示できない状態で始まります
        gameObject.SetActive(false);

        if (_houseAdButton != null)
        {
            // While this button is hidden, the house ad button is moved to local x = 0.
            _houseAdButton.transform.SetLocalPositionX(0);
        }
    }

    protected override void OnClick()
    {
        base.OnClick();

        SingletonMonoBehaviour<AdManager>.Instance.ShowWallAd();
    }
}
