using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// スコアラベルを管理するクラス.
/// </summary>
[ExecuteInEditMode]
public class GameScoreLabel : MonoBehaviour
{
	/// <summary>
	/// ラベルのテキストのフォーマット.
	/// </summary>
	[SerializeField]
	string _textFormat = "{0}";

	// Use this for initialization
	void Start ()
    {
        UpdateText(0);
		SingletonMonoBehaviour<GameManager>.Instance.OnChangeScore += UpdateText;
	}
    
    /// <summary>
    /// スコアの文字を更新.
    /// </summary>
    /// <param name="score">Score.</param>
    private void UpdateText(int score)
    {
        GetComponent<Text>().text = string.Format(_textFormat, score);
        
        // サイズを1に戻しておかないと、ゲームプレイ中に
        // ゲームオーバーになってリトライボタンを押し
        // ゲーム開始すると、ゲーム開始直後は結果画面など
        // UI テキストのオリジナルサイズ、ゲーム開始から
        // 連タイムスコアで等倍になるまで、DoPunch""
        // サイズが戻らないので、都度 scale を 1 にして
        // アニメーションする
        transform.localScale = new Vector3( 1f, 1f, 1f );
        // Each score change restarts at scale 1, grows to 1.5 over 0.15 s, then shrinks back over
        // 0.15 s. That is a 0.3 s pulse, with Z kept at 1.
        transform.DOScale( 
                          new Vector3( 1.5f, 1.5f, 1.0f ), 
                          0.15f )
            .OnComplete(() => {transform.DOScale( 
                                                 new Vector3( 1f, 1f, 1f ), 
                                                 0.15f );});
    }
}
