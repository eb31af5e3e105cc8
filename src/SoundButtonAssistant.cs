/*
 * One of a sound/mute button pair, with only one visible. It shows at Start when the mute setting
 * differs from the value it sets; a click stores that value and swaps to the partner.
 */
using UnityEngine;

/// <summary>
/// サウンドボタン
/// </summary>
public class SoundButtonAssistant : ButtonAssistant
{
	// 音ボタンとミュートボタンの相互参照
    [SerializeField]
    private GameObject _anotherButton;

	// このボタンがミュートボタンならtrue
    [SerializeField]
    private bool _isMuteButton;

    void Start()
    {
        gameObject.SetActive(UserData.IsMute != _isMuteButton);
    }

    protected override void OnClick()
    {
        UserData.IsMute = _isMuteButton;

        gameObject.SetActive(false);
        _anotherButton.SetActive(true);

        base.OnClick();
    }
}
