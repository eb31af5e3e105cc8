/*
 * Stores values that PlayerPrefs cannot hold directly as its int or string entries. Bools are kept
 * as 1 or 0, DateTime as the ToBinary number in text, and dictionaries as joined key:value text
 * that LoadDict splits and turns back with Convert.ChangeType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// PlayerPrefs に int 以外の型も保存するためのクラス.
/// キーが無い時の Load は defaultValue を返す.
/// </summary>
public static class PlayerPrefsUtility
{
	public static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static int Load(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void Save(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool Load(string key, bool defaultValue)
	{
		// Any stored int other than 1 reads as false; for example, a stored 2 loads as false.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	// DateTime は ToBinary の値を文字列で保存する
	public static void Save(string key, DateTime value)
	{
		PlayerPrefs.SetString(key, value.ToBinary().ToString());
	}

	public static DateTime Load(string key, DateTime defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		// A key holding text that is not a whole number makes long.Parse throw instead of falling
		// back to defaultValue.
		return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key)));
	}

	/// <summary>
	/// Dictionary を "key:value,key:value" の文字列で保存する.
	/// </summary>
	public static void SaveDict<TKey, TValue>(string key, Dictionary<TKey, TValue> dict)
	{
		var pairs = new List<string>();
		foreach (var pair in dict)
		{
			pairs.Add(pair.Key + ":" + pair.Value);
		}
		PlayerPrefs.SetString(key, string.Join(",", pairs.ToArray()));
	}

	// 何も保存されていなければ空の Dictionary を返す
	public static Dictionary<TKey, TValue> LoadDict<TKey, TValue>(string key)
	{
		var dict = new Dictionary<TKey, TValue>();
		foreach (var pair in StringExtensions.Split(PlayerPrefs.GetString(key), ","))
		{
			var keyValue = StringExtensions.Split(pair, ":");
			// Assigning through the indexer means a repeated key keeps its last value rather than
			// throwing: "a:1,a:2" loads as a mapped to 2.
			dict[(TKey)Convert.ChangeType(keyValue[0], typeof(TKey))] = (TValue)Convert.ChangeType(keyValue[1], typeof(TValue));
		}
		return dict;
	}
}
