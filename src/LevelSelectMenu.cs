/*
 * Builds the stage select as a row of tables, each a grid of level buttons, and slides the whole
 * menu sideways to show one table at a time. Recreate destroys the children and starts a new table
 * every columns×rows stages. It lays buttons out with each table's GridDeployer and the tables
 * with this object's one. Start picks the table holding the cached stage, jumps there, wires the
 * arrows, then rebuilds. MoveTable clamps the index, tweens there and updates the arrows.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ステージ選択メニューのロジックと制御を受け持つクラス.
/// </summary>
[RequireComponent(typeof(GridDeployer))]
public class LevelSelectMenu : MonoBehaviour
{
	/// <summary>
	/// 現在表示しているテーブルIndex.
	/// </summary>
	private	int _currentTableNo = 0;

	/// <summary>
	/// テーブル切り替えボタンを戻すボタン.
	/// </summary>
	[SerializeField]
	private ButtonAssistant _backTableButton;

	/// <summary>
	/// テーブル切り替えボタンを進めるボタン.
	/// </summary>
	[SerializeField]
	private ButtonAssistant _nextTableButton;

	/// <summary>
	/// 一画面内に表示するボタンの数.
	/// </summary>
	[SerializeField]
	private Vector2 _buttonNumInTable = Vector2.zero;

	/// <summary>
	/// ボタンとボタンの間隔.
	/// X軸正値で右側に敷き詰められる.
	/// Y軸負値で下側に敷き詰められる.
	/// </summary>
	[SerializeField]
	private Vector2 _space = Vector2.zero;

	/// <summary>
	/// ステージ選択のテーブルリスト.
	/// </summary>
	private List<GameObject> _tableList = new List<GameObject>();

	// Use this for initialization
	void Awake()
	{
		// Replaced in Recreate, which builds the list afresh.
		_tableList = gameObject.GetChildren();
	}
	
	// Use this for initialization
	void Start()
	{
		// Integer division of the zero-based stage by buttons per table: with a 5×4 table, stage
		// 21 gives 20 / 20 = table 1.
		_currentTableNo = (CacheData.Entity.StageNo - 1) / (int)(_buttonNumInTable.x * _buttonNumInTable.y);
		// The target depends only on _currentTableNo and the outer grid spacing, so it can be set
		// before the tables are rebuilt.
		transform.localPosition = GetMovePostion();

		_backTableButton.onClick += () => 
			{ 
				MoveTable( false );
			};
		
		_nextTableButton.onClick += () => 
			{ 
				MoveTable( true );
			};
	    
		Recreate ();
		UpdateMoveTableButton();
	}
    
	// Use this for initialization
	[ContextMenu("Recreate")]
	private void Recreate()
	{
		// 子テーブルをすべて削除
		foreach( GameObject child in gameObject.GetChildren() )
		{
			// Destroyed immediately so the old tables are gone before new ones are parented and
			// the outer grid deploys.
			DestroyImmediate( child );
		}

		// 子テーブルのリストを初期化
		_tableList = new List<GameObject>();

		// 最初のテーブルを作成し、保持する
		GameObject table = CreateTable();
		for( int i = 0; i < UnityProjectSetting.Entity.StageNum; i++ )
		{
			// A new table starts when i reaches capacity times tables made: with 20 per table, at
			// i = 20, 40 and so on; the first table is already counted.
			if( i == _buttonNumInTable.x * _buttonNumInTable.y * _tableList.Count)
			{
				// 二列目以降のテーブルを作成
				table = CreateTable();
			}

			// 個別のステージ選択ボタンを生成する
			GameObject  levelSelectButton = Instantiate<GameObject>( Resources.Load<GameObject>("Prefab/UI/LevelSelectButton") );
			levelSelectButton.SetActive(true);

			// グループのリストにボタンを追加
			levelSelectButton.transform.SetParent( table.transform );

			// ボタンのスケールを1にしておかないと、抽選ゲームで遷移後、
			// ボタンの大きさが大きくなっています
			levelSelectButton.transform.localScale = Vector3.one;

			// ステージ選択ボタンにステージ番号を受け渡し
			LevelSelectButtonAssistant levelSelectButtonAssistant
				= levelSelectButton.GetComponent<LevelSelectButtonAssistant>();
			levelSelectButtonAssistant.SetStageNo( i + 1 );
		}

		// テーブルのボタンの配置
		foreach( GameObject tableObj in _tableList )
		{
			GridDeployer gridDeployer =  tableObj.GetComponent<GridDeployer>();
			gridDeployer.NextPivot = GridDeployer.PivotType.First;
			gridDeployer.Space = _space;
			gridDeployer.Limit = (int)_buttonNumInTable.x;
			gridDeployer.Deploy();
		}

		// 各テーブルの配置
		GetComponent<GridDeployer>().Deploy();
	}

	/// <summary>
	/// テーブルの作成.
	/// </summary>
	/// <returns>The table.</returns>
	private GameObject CreateTable() {
		GameObject obj = new GameObject("Table");
		obj.transform.SetParent( transform );
		obj.transform.position = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.AddComponent<GridDeployer>();
		_tableList.Add( obj );

		return obj;
	}

	/// <summary>
	/// テーブルを移動.
	/// </summary>
	/// <param name="isRight"></param>
	private void MoveTable( bool isRight )
	{
		_currentTableNo += isRight ? 1 : -1;
		// Clamped so the arrows cannot move past the first or last table.
		_currentTableNo = Mathf.Clamp( _currentTableNo, 0, _tableList.Count - 1 );

		TweenPosition tweenPos
		= TweenPosition.Begin( gameObject, 0.3f, GetMovePostion() );
		tweenPos.animationCurve = AnimationCurve.EaseInOut( 0,0,1,1 );

		UpdateMoveTableButton();
	}

	/// <summary>
	/// 移動先のポジションを求める
	/// </summary>
	/// <returns>移動先ポジション.</returns>
	private Vector3 GetMovePostion()
	{
		Vector3 endPosition = transform.localPosition;
		// Table n sits n outer spacings along x, so the menu shifts the opposite way by that much,
		// keeping y and z.
		endPosition.x = ( -_currentTableNo ) * GetComponent<GridDeployer>().Space.x;
		return endPosition;
	}

	/// <summary>
	/// テーブル移動ボタンの見た目等を更新
	/// </summary>
	private void UpdateMoveTableButton()
	{
		_backTableButton.gameObject.SetActive( _currentTableNo > 0 );
		// Hidden at the ends, matching the clamp in MoveTable.
		_nextTableButton.gameObject.SetActive( _currentTableNo < _tableList.Count - 1 );
	}
}
