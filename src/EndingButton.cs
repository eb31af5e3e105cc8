/*
 * Click handlers for end-of-game buttons. Each plays "SE_Button" through the SEManager singleton,
 * then either fades to a named scene through SceneNavigator or asks ShareManager to tweet with the
 * inspector-set _location.
 */
using UnityEngine;

public class EndingButton : MonoBehaviour
{
    [SerializeField] private ShareLocation _location;

    void Start()
    {

    }

    public void OnTitleClick()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Title");
    }

    public void OnTwitterClick()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");

        SingletonMonoBehaviour<ShareManager>.Instance.Tweet(_location);
    }

    public void OnRetryClick()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
    }

    public void OnGachaClick()
    {
        // Returns before the sound and scene change when the UIButton is Disabled, so a disabled
        // gacha button stays silent; it needs a UIButton on the same GameObject.
        if (GetComponent<UIButton>().state == UIButtonColor.State.Disabled)
            return;

        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("GachaScene");
    }

    public void OnCollectionClick()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("SelectBallScene");
    }
}
