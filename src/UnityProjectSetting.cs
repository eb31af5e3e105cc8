/*
 * Holds project-wide settings in a ScriptableObject loaded from Resources: game type, stage to
 * load, share-text formats, a hashtag suffix and per-platform store links. Entity loads and caches
 * the asset. The other getters read its serialized fields, and the share-format lookup is built on
 * first use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unityプロジェクト設定
/// </summary>
public class UnityProjectSetting : ScriptableObject
{
	/// <summary>
	/// 起動済みフラグ
	/// </summary>
	public const string IS_LAUNCHED_PROJECT_FLAG_KEY = "IS_LAUNCHED_PROJECT_FLAG";

	/// <summary>
	/// シェア文章フォーマットのDict
	/// </summary>
	public Dictionary<ShareLocation, string> _shareFormatDict;

	/// <summary>
	/// エンティティ
	/// </summary>
	private static UnityProjectSetting _entity;

	/// <summary>
	/// ゲームタイプ
	/// </summary>
    [Header("======Game Type Setting======")]
    [Space(5)]
	[SerializeField]
	private GameType _gameType = GameType.Mini;

	// StageNum
	[HideInInspector]
	public int StageNum = 1;//tentative num

    /// <summary>
    /// ロードするステージの番号
    /// </summary>
    [Header("======Load Setting======")]
    [SerializeField]
    private int _loadStageNo = 6;

    /// <summary>
    /// シェア文章フォーマット - タイトル
    /// </summary>
    [Header("======Share Setting======")]
    [SerializeField, TextArea]
    private string _shareFormatInTitle = "渋谷でバスケットができるよ！！";

    /// <summary>
    /// シェア文章フォーマット - クリア
    /// </summary>
    [SerializeField, TextArea, Space(10)]
    private string _shareFormatInClear = "スコア:{0}\n渋谷でバスケットができるよ！";

    /// <summary>
    /// シェア文章フォーマット - 失敗
    /// </summary>
    [SerializeField, TextArea, Space(10)]
    private string _shareFormatInMiss = "スコア:{0}\n渋谷でバスケットができるよ！";

    /// <summary>
    /// シェア文章フォーマット - タグ
    /// </summary>
    [SerializeField, TextArea, Space(10)]
    private string _tag = "\n#渋谷バスケットボール";

    /// <summary>
    /// iOS ストアURL
    /// </summary>
    [SerializeField, TextArea, Space(10)]
    private string _iosStoreURL = "https://itunes.apple.com/app/id1262984357?mt=8";

    /// <summary>
    /// Android ストアURL
    /// </summary>
    [SerializeField, TextArea, Space(10)]
    private string _androidStoreURL = "https://play.google.com/store/apps/details?id=jp.alredor.ShibuyaBasketBall";

	/// <summary>
	/// エンティティ
	/// </summary>
	public static UnityProjectSetting Entity
	{
		get
		{
			if (_entity == null)
			{
				// The path is relative to a Resources folder, and the loaded asset is kept in a
				// static field for later reads.
				_entity = Resources.Load<UnityProjectSetting>("Data/UnityProjectSetting");

				// A missing asset is only logged; null is returned and the load is retried on the
				// next access.
				if (_entity == null)
				{
					Debug.LogError("Data/UnityProjectSetting not found");
				}
			}

			return _entity;
		}
	}

	/// <summary>
	/// ゲームタイプ
	/// </summary>
	public GameType GameType
	{
		get
		{
			return this._gameType;
		}
	}

	/// <summary>
	/// Stage number to load, read straight from the serialized field, which defaults to 6.
	/// </summary>
	public int LoadStageNo
	{
		get
		{
			return _loadStageNo;
		}
	}

	/// <summary>
	/// シェア文章フォーマットのDict
	/// </summary>
	public Dictionary<ShareLocation, string> ShareFormatDict
	{
		get
		{
			// The lookup is built once per asset instance, so edits to the format fields after the
			// first read are not reflected in it.
			if (this._shareFormatDict == null)
			{
				// Result and Clear both map to the clear format; the clear and miss defaults hold
				// a {0} placeholder for string formatting.
				this._shareFormatDict = new Dictionary<ShareLocation, string>
				{
					{ ShareLocation.Title, this._shareFormatInTitle },
					{ ShareLocation.Result, this._shareFormatInClear },
					{ ShareLocation.Clear, this._shareFormatInClear },
					{ ShareLocation.Miss, this._shareFormatInMiss },
				};
			}
			return this._shareFormatDict;
		}
	}

	/// <summary>
	/// シェア文章の後ろにつける文字列
	/// </summary>
	public string Tag
	{
		get
		{
			return this._tag;
		}
	}

	/// <summary>
	/// ストアURL（デバイスに応じた値を表示）
	/// </summary>
	public string StoreURL
	{
		get
		{
			// Android gets the Android link; every other platform, including the editor, gets the
			// iOS link.
			if (Application.platform == RuntimePlatform.Android)
			{
				return this._androidStoreURL;
			}
			return this._iosStoreURL;
		}
	}

}
