using UnityEngine;

/// <summary>
/// データのキャッシュ
/// </summary>
public class CacheData : ScriptableObject
{
	/// <summary>
	/// エンティティ
	/// </summary>
	private static CacheData _entity;

	/// <summary>
	/// 現在のステージ番号
	/// </summary>
	public int StageNo = 1;

	/// <summary>
	/// クリアしたか
	/// </summary>
	public bool IsClear;

	// new Record
	public bool IsNewRecored;

	public int CurrentScore;

	/// <summary>
	/// エンティティ
	/// </summary>
	public static CacheData Entity
	{
		get
		{
			if (_entity == null)
			{
				// The asset must sit at Resources/Data/CacheData.
				_entity = Resources.Load<CacheData>("Data/CacheData");

				if (_entity == null)
				{
					Debug.LogError("Data/CacheData not found");
				}
				// Runs only on first load, so each session starts at stage 1 with no score or
				// clear flags.
				_entity.Refresh ();
			}

		return _entity;
		}
	}

	// Refresh
	public void Refresh()
	{
		IsClear = false;
		IsNewRecored = false;
		CurrentScore = 0;
		// Matches the field's default of 1.
		StageNo = 1;
	}
}
