/*
 * Stage or mode button. Start shows the high score times 100, rounded, when the optional text is
 * set. A click stores this button's stage number for the next scene, turns off the event system to
 * block further input and adds the Load scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージ選択ボタン
/// </summary>
public class ModeSelectButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private Text _bestScoreText;
    
    [SerializeField]
    private GameObject _eventSystem;

    [SerializeField]
    private int _stageNo = 1;

    void Start()
    {
        if (_bestScoreText != null)
        {
            int bestScore = Mathf.RoundToInt(UserData.HighScore * 100f);
            _bestScoreText.text = bestScore + "";
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        
        CacheData.Entity.StageNo = _stageNo;
        _eventSystem.SetActive (false);
        SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene("Load");
    }
}
