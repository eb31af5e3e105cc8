using System.Collections.Generic;

/// <summary>
/// Dictionaryの便利機能クラス
/// </summary>
public static class DictionaryExtensions
{
	/// <summary>
	/// 指定したキーの値を取得。
	/// 要素が存在しない場合は、defaultValueで指定した値を返す
	/// </summary>
	/// <typeparam name="TKey">キーの型</typeparam>
	/// <typeparam name="TValue">値の型</typeparam>
	/// <param name="source">Dictionary</param>
	/// <param name="key">キー</param>
	/// <param name="defaultValue">デフォルト値</param>
	/// <returns>値</returns>
	public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue)
	{
		// A null dictionary returns defaultValue instead of throwing.
		if (source == null)
		{
			return defaultValue;
		}
		if (source.ContainsKey(key))
		{
			return source[key];
		}
		return defaultValue;
	}
}
