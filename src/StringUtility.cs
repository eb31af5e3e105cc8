/*
 * Builds a string of the requested length from lowercase letters a to z, each picked independently
 * with System.Random.
 */
using System.Text;
using System;

/// <summary>
/// 文字列計算を扱う
/// </summary>
public static class StringUtility
{
    public static string GenerateRandomString(int length)
    {
        var randomStr = new StringBuilder(length);
        var random = new Random();

        var letters = "abcdefghijklmnopqrstuvwxyz";

        // A length of 0 returns an empty string, and a negative length already throws from the
        // StringBuilder capacity.
        for (int i = 0; i < length; i++)
        {
            randomStr.Append(letters[random.Next(letters.Length)]);
        }

        return randomStr.ToString();
    }
}
