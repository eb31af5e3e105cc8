/*
 * Static store for the player's persisted game state, built on PlayerPrefs and PlayerPrefsUtility.
 * Play count, mute flag, house-ad time and the high-score dictionary are loaded lazily into cached
 * fields on first read and written back together by Save. The other getters and setters read or
 * write PlayerPrefs directly, and most setters flush at once. Changing IsMute raises
 * OnChangeMuteSetting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class UserData
{
	public const int MAX_NUMBER_CHARACTER = 11;

	public const int COIN_PER_TWEET = 3;

	public const int COST_PER_GACHA = 10;

	public static bool CHEAT_SELECT_GACHA = false;

	public static int MINUTE_SHOW_COIN_VIDEO = 5;

	private const string PLAY_COUNT_KEY = "PLAY_COUNT_KEY";

	private const string KEY_FIRST_TIME = "FIRST_TIME";

	private const string KEY_COIN_DEBUG = "COIN_DEBUG";

	private const string TOTAL_COIN = "TOTAL_COIN";

	private const string KEY_LAST_USING_BALL = "key_last_ball";

	private const string KEY_BALL_UNLOCK = "key_character_isunlock_index_";

	private const string KEY_CURRENT_PERCENT_APPEAR_NEW_CHAR = "percent_appear_new_char";

	private const string KEY_CURRENT_PERCENT_RED_BALL = "percent_red_ball_color";

	private const string KEY_GET_NEW_CHAR = "_get_new_character";

	private const string KEY_CURRENT_BALL = "key_current_character";

	private const string KEY_GACHA_BALL = "key_gacha_character";

	private const string HIGH_SCORE_KEY = "HIGH_SCORE_KEY";

	private const string IS_MUTE_KEY = "IS_MUTE_KEY";

	private const string TIME_OF_PUSHED_HOUSEAD_BUTTON_KEY = "TIME_OF_PUSHED_HOUSEAD_BUTTON_KEY";

	private const string KEY_CURRENT_TIME = "_current_time";

	private const string KEY_TOTAL_SECOND = "_total_second";

	/// <summary>
	/// Each _isInitialized flag records that its field has been loaded once; later reads return the
	/// cached field.
	/// </summary>
	private static bool _isInitializedPlayCount = false;

	private static int _playCount = 0;

	private static int _totalCoin = 0;

	private static bool _isInitializedHighScoreDict = false;

	private static Dictionary<string, int> _highScoreDict = new Dictionary<string, int>();

	private static bool _isInitializedMuteSetting = false;

	private static bool _isMute = false;

	private static bool _isInitializedTimeOfPushedHouseAdButton = false;

	private static DateTime _timeOfPushedHouseAdButton = new DateTime(2000, 1, 1, 16, 32, 0, DateTimeKind.Local);

	/// <summary>
	/// Starts with an empty handler so the IsMute setter can invoke it without a null check.
	/// </summary>
	public static event Action<bool> OnChangeMuteSetting = (bool a) => { };

	/// <summary>
	/// 保存
	/// </summary>
	public static void Save()
	{
		// Reading each property here runs its lazy load first, so values not read this session are
		// loaded before being written back, instead of saving the field defaults.
		PlayerPrefsUtility.Save(PLAY_COUNT_KEY, PlayCount);
		PlayerPrefsUtility.Save(IS_MUTE_KEY, IsMute);
		PlayerPrefsUtility.Save(TIME_OF_PUSHED_HOUSEAD_BUTTON_KEY, TimeOfPushedHouseAdButton);
		PlayerPrefsUtility.SaveDict(HIGH_SCORE_KEY, HighScoreDict);

		PlayerPrefs.Save();

		Debug.Log("Save PlayerPrefs");
	}

	#region Play_Count
	public static int PlayCount
	{
		get
		{
			if (!_isInitializedPlayCount)
			{
				_playCount = 0;

				_playCount = PlayerPrefsUtility.Load(PLAY_COUNT_KEY, _playCount);

				_isInitializedPlayCount = true;
			}
			return _playCount;
		}
		// Only raises the count: setting 5 when it is 7 is ignored, while setting 8 stores 8 and
		// passes it to PlayerPrefsUtility.Save.
		set
		{
			if (value > _playCount)
			{
				_playCount = value;
				PlayerPrefsUtility.Save(PLAY_COUNT_KEY, _playCount);
			}
		}
	}
	#endregion

	#region First_Time
	/// <summary>
	/// True only when the key holds the exact marker setFirstTime writes; a missing key reads as 0
	/// and gives false.
	/// </summary>
	public static bool isFirstTime()
	{
		return PlayerPrefs.GetInt(KEY_FIRST_TIME) == 101 ? true : false;
	}

	public static void setFirstTime()
	{
		PlayerPrefs.SetInt(KEY_FIRST_TIME, 101);
		PlayerPrefs.Save();
	}
	#endregion

	public static bool isAddCoinDebug()
	{
		return PlayerPrefs.GetInt(KEY_COIN_DEBUG) == 102 ? true : false;
	}

	public static void setCoinDebug()
	{
		PlayerPrefs.SetInt(KEY_COIN_DEBUG, 102);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Not cached: every read goes back to PlayerPrefs, with a missing key giving 0, and every
	/// write flushes.
	/// </summary>
	public static int TotalCoin
	{
		get
		{
			_totalCoin = PlayerPrefs.GetInt(TOTAL_COIN);
			return _totalCoin;
		}
		set
		{
			_totalCoin = value;
			PlayerPrefs.SetInt(TOTAL_COIN, _totalCoin);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Clamped to at least 1, so a missing key, read as 0, gives 1.
	/// </summary>
	public static int getLastUseBall()
	{
		return Mathf.Max(1, PlayerPrefs.GetInt(KEY_LAST_USING_BALL));
	}

	public static void setLastUseBall(int index)
	{
		PlayerPrefs.SetInt(KEY_LAST_USING_BALL, index);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A stored nonzero value means unlocked. With nothing stored, only index 1 is unlocked, so
	/// locking ball 1 needs an explicit setUnLockBall(1, false).
	/// </summary>
	public static bool isUnlockBall(int index)
	{
		string key = KEY_BALL_UNLOCK + index;
		if (PlayerPrefs.HasKey(key))
		{
			int isUnlock = PlayerPrefs.GetInt(key);
			return System.Convert.ToBoolean(isUnlock);
		}
		if (index == 1)
			return true;
		return false;
	}

	public static void setUnLockBall(int index, bool value)
	{
		string key = KEY_BALL_UNLOCK + index;
		PlayerPrefs.SetInt(key, System.Convert.ToInt32(value));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Floor of 30: a stored 10 and a missing key both read as 30, while 45 reads as 45.
	/// </summary>
	public static int getPercentAppearNewChar()
	{
		return Mathf.Max(30, PlayerPrefs.GetInt(KEY_CURRENT_PERCENT_APPEAR_NEW_CHAR));
	}

	public static void setPercentAppearNewChar(int percent)
	{
		PlayerPrefs.SetInt(KEY_CURRENT_PERCENT_APPEAR_NEW_CHAR, percent);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// HasKey is checked, so an explicitly stored 0 returns 0 while a missing key gives 100.
	/// </summary>
	public static int getPercentRedBall()
	{
		if (PlayerPrefs.HasKey(KEY_CURRENT_PERCENT_RED_BALL))
		{
			return PlayerPrefs.GetInt(KEY_CURRENT_PERCENT_RED_BALL);
		}
		return 100;
	}

	public static void setPercentRedBall(int percent)
	{
		PlayerPrefs.SetInt(KEY_CURRENT_PERCENT_RED_BALL, percent);
		PlayerPrefs.Save();
	}

	public static bool isGetNewChar()
	{
		return System.Convert.ToBoolean(PlayerPrefs.GetInt(KEY_GET_NEW_CHAR));
	}

	public static void setGetNewChar(bool value)
	{
		PlayerPrefs.SetInt(KEY_GET_NEW_CHAR, System.Convert.ToInt32(value));
		PlayerPrefs.Save();
	}

	public static int getCurrentBall()
	{
		string key = KEY_CURRENT_BALL;
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetInt(key);
		}
		return 1;
	}

	public static void setCurrentBall(int index)
	{
		PlayerPrefs.SetInt(KEY_CURRENT_BALL, index);
		PlayerPrefs.Save();
	}

	public static int getNewGachaBall()
	{
		return PlayerPrefs.GetInt(KEY_GACHA_BALL);
	}

	public static void setNewGachaBall(int index)
	{
		PlayerPrefs.SetInt(KEY_GACHA_BALL, index);
		PlayerPrefs.Save();
	}

	public static Dictionary<string, int> HighScoreDict
	{
		get
		{
			if (!_isInitializedHighScoreDict)
			{
				_highScoreDict = PlayerPrefsUtility.LoadDict<string, int>(HIGH_SCORE_KEY);

				_isInitializedHighScoreDict = true;
			}
			return _highScoreDict;
		}
		set
		{
			_highScoreDict = value;
		}
	}

	/// <summary>
	/// Kept in HighScoreDict under key "1"; reads 0 until set, and a write reaches PlayerPrefs only
	/// when Save runs.
	/// </summary>
	public static int HighScore
	{
		get { return HighScoreDict.GetValueOrDefault("1", 0); }
		set { HighScoreDict["1"] = value; }
	}

	public static bool IsMute
	{
		get
		{
			if (!_isInitializedMuteSetting)
			{
				_isMute = PlayerPrefsUtility.Load(IS_MUTE_KEY, _isMute);

				_isInitializedMuteSetting = true;
			}
			return _isMute;
		}
		// Only updates the cache and notifies listeners; the value reaches PlayerPrefs when Save
		// runs.
		set
		{
			_isMute = value;
			OnChangeMuteSetting(_isMute);
		}
	}

	public static DateTime TimeOfPushedHouseAdButton
	{
		get
		{
			if (!_isInitializedTimeOfPushedHouseAdButton)
			{
				_timeOfPushedHouseAdButton = PlayerPrefsUtility.Load(TIME_OF_PUSHED_HOUSEAD_BUTTON_KEY, _timeOfPushedHouseAdButton);

				_isInitializedTimeOfPushedHouseAdButton = true;
			}
			return _timeOfPushedHouseAdButton;
		}
		set
		{
			_timeOfPushedHouseAdButton = value;
		}
	}

	/// <summary>
	/// Stores only day of month, hour, minute and second joined by ";", and does not call
	/// PlayerPrefs.Save.
	/// </summary>
	public static void setCurrentDateTime()
	{
		var current_date_time = System.DateTime.Now.Day + ";" + System.DateTime.Now.Hour + ";" + System.DateTime.Now.Minute + ";" + System.DateTime.Now.Second;
		PlayerPrefs.SetString(KEY_CURRENT_TIME, current_date_time);
	}

	/// <summary>
	/// Seconds since the stamp from setCurrentDateTime, or 0 when none is stored. A different day,
	/// or an hour one or more later, gives 350. Otherwise minutes and seconds are compared, e.g.
	/// saved 14:05:30 and now 14:07:10 give 430 - 330 = 100.
	/// </summary>
	public static int getTotalSecond()
	{
		var saved_date_time = PlayerPrefs.GetString(KEY_CURRENT_TIME);
		if (saved_date_time != string.Empty)
		{
			var splits = StringExtensions.Split(saved_date_time, ";");
			var saved_date = System.Convert.ToInt32(splits[0]);
			var saved_hour = System.Convert.ToInt32(splits[1]);
			var saved_minute = System.Convert.ToInt32(splits[2]);
			var saved_second = System.Convert.ToInt32(splits[3]);

			var date = System.DateTime.Now.Day;
			var hour = System.DateTime.Now.Hour;
			var minute = System.DateTime.Now.Minute;
			var second = System.DateTime.Now.Second;

			if (saved_date != date)
				return 350;
			if ((hour - saved_hour) >= 1)
				return 350;

			int total_second_current = minute * 60 + second;
			int total_second_old = saved_minute * 60 + saved_second;

			return total_second_current - total_second_old;
		}
		return 0;
	}

	/// <summary>
	/// Writes without PlayerPrefs.Save, so it is flushed only by a later save.
	/// </summary>
	public static void setTotalSecondPlayGame(int second)
	{
		PlayerPrefs.SetInt(KEY_TOTAL_SECOND, second);
	}

	public static int getTotalSecondPlayGame()
	{
		return PlayerPrefs.GetInt(KEY_TOTAL_SECOND);
	}
}
