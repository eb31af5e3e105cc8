using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ステージ選択の個別ボタンのアシスタント.
/// </summary>
public class LevelSelectButtonAssistant : ButtonAssistant
{
	/// <summary>
	/// ボタンがロックされている時のスプライト.
	/// </summary>
	[SerializeField]
	private Sprite _lockSprite;

	/// <summary>
	/// ボタンにステージ番号の名前で表示させるUIText.
	/// </summary>
	[SerializeField] 
	private Text _stageNoText;

	/// <summary>
	/// ボタンが示すステージ番号.
	/// </summary>
	[SerializeField]
	private int _stageNo = 1;

	protected override void Awake()
	{
		base.Awake();
		// Uses the serialized _stageNo. SetStageNo later overwrites it and refreshes the button.
		UpdateUI();
	}
    
    /// <summary>
    /// ボタンのレベル番号をセット.
    /// </summary>
    /// <param name="stageNo">Stage no.</param>
	public virtual void SetStageNo(int stageNo)
	{
		_stageNo = stageNo;
	    
	    // 個々のテーブルの仕分け目印をつける
		gameObject.name = _stageNo.ToString( "D5" );
        UpdateUI();
	}

    /// <summary>
    /// 表示更新.
    /// </summary>
	private void UpdateUI()
	{
		_stageNoText.text = _stageNo.ToString();

		// ステージの解放状態
 		bool opened = UserData.HighScore >= _stageNo - 1;
		// Only the locked look is applied here; an open button keeps its prefab appearance.
		if (!opened)
		{
			GetComponent<Image>().sprite = _lockSprite;
            GetComponent<Image>().SetNativeSize();
			GetComponent<Button>().enabled = false;
			_stageNoText.gameObject.SetActive (false);
		}
	}

  	/// <summary>
  	/// ボタン押下時処理.
  	/// </summary>
	override protected void OnClick()
	{
		// 共通処理
		base.OnClick ();
	    
		// 対応するステージをロードする
		CacheData.Entity.StageNo = _stageNo;
	    
		// インゲームシーンに遷移する
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
	}
}
