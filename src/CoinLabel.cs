/*
 * Keeps a UI Text showing the total coin count, formatted with _textFormat. Start writes the value
 * once, and each frame updateCoin compares the total with a cached copy so the text is rewritten
 * only when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CoinLabel : MonoBehaviour
{
    public bool _shouldIncreaseCoin;
    private float _timeCountIncraseScore;
    private int _currentCoin;
    
    [SerializeField] string _textFormat = "{0}";

    // Use this for initialization
    void Start ()
    {
        UpdateText(UserData.TotalCoin);
        _currentCoin = UserData.TotalCoin;
        _timeCountIncraseScore = 0;
    }

    private void UpdateText(int score)
    {
        GetComponent<Text>().text = string.Format(_textFormat, score);
    }

    // Update is called once per frame
    void Update () {
        updateCoin();
    }

    private void updateCoin()
    {
        if (_currentCoin != UserData.TotalCoin)
        {
            _currentCoin = UserData.TotalCoin;
            UpdateText(_currentCoin);
        }
    }
}
