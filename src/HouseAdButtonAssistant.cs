/*
 * Shows a new badge on the house ad button when at least ten days have passed since it was last
 * pressed; pressing it hides the badge, stores the current time and opens the common web view.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// 自社ロゴボタンの処理を管理するクラス.
/// </summary>
public class HouseAdButtonAssistant: ButtonAssistant
{
    [SerializeField]
    private GameObject _newBadge;
    private const int INTERVAL_MOREAPPS_LASTVIEW = 10;
    // Use this for initialization
    void Start ()
    {
        DateTime now = DateTime.Now;
        DateTime timeOfPushedHouseAdButton = UserData.TimeOfPushedHouseAdButton;
        // Days counts whole days, so 9 days and 23 hours still hides the badge.
        if (now.Subtract(timeOfPushedHouseAdButton).Days >= INTERVAL_MOREAPPS_LASTVIEW)
        {
            _newBadge.SetActive(true);
        }
        else
        {
            _newBadge.SetActive(false);
        }
    }
    
    // ボタン押下時処理
    override protected void OnClick()
    {
        base.OnClick();
        
        _newBadge.SetActive(false);
        UserData.TimeOfPushedHouseAdButton = DateTime.Now;
        
        SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowCommonWeb();
    }
}
