using System;

/// <summary>
/// Enum用の拡張メソッドクラス
/// </summary>
public static class EnumExtensions
{
	/// <summary>
	/// [System.FlagsAttribute] な Enum フィールドのフラグテスト。
	/// 現在のインスタンスに flag フィールドが設定されている場合、 true を返します。それ以外の場合は、 false を返します。
	/// </summary>
	/// <remarks>
	/// EnumクラスのHasFlag()メソッドがUnity3Dでは「NG value:MethodImplattribute.AggressiveInlining」エラーが発生するため、
	/// そのメソッドに見たて作成したもの
	/// </remarks>
	/// <see cref="http://sourceforge.jp/projects/mono/archive/mono-2.6.7/mcs/class/corlib/System/Enum.cs/"/>
	/// <param name="flag">テスト対象の Enum フラグ</param>
	/// <returns>flag フィールドが設定されている場合は true。それ以外の場合は false。</returns>
	public static bool HasFlag(this Enum self, Enum flag)
	{
		// Both values must be the same enum type; otherwise this throws ArgumentException.
		if (self.GetType() != flag.GetType())
		{
			throw new ArgumentException("flag の型が、現在のインスタンスの型と異なっています。");
		}

		ulong us = Convert.ToUInt64(self);
		ulong uf = Convert.ToUInt64(flag);
		// True only when every bit of flag is set in self, so a zero flag is always true. For
		// example, self 3 and flag 2 give 3 & 2 = 2, which is true.
		return ((us & uf) == uf);
	}
}
