/*
 * Help screen that closes on any press on it: it restores the main object, hides itself and
 * updates the ad for the Title scene, passing false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ヘルプのスクリプトだぜ
/// </summary>
public class TitleHelp : MonoBehaviour, IPointerDownHandler
{
	[SerializeField] GameObject _main;

    // ------------------------------- Interface methods -------------------------------

    /// <summary>
    /// ポインタが押されたという通知を受け取ります。
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerDown(PointerEventData eventData)
    {
		_main.SetActive (true);
		gameObject.SetActive (false);
		SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene("Title", false);
    }
}
