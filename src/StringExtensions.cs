using System;

/// <summary>
/// string の拡張メソッド
/// </summary>
public static class StringExtensions
{
	/// <summary>
	/// separator で区切る. 空の要素は除く.
	/// </summary>
	public static string[] Split(this string self, string separator)
	{
		return self.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// いずれかの文字列と等しいか
	/// </summary>
	public static bool AnyEqual(this string self, params string[] values)
	{
		return Array.IndexOf(values, self) >= 0;
	}
}
