/*
 * Random draws built on UnityEngine.Random: a percent chance that keeps as many decimal places as
 * the float prints, and a weighted pick of one dictionary key. The int overloads only widen their
 * input and hand it to the float versions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 確率を扱う
/// </summary>
public static class ProbabilityCalclator
{
    public static bool DetectFromPercent(int percent)
    {
        return DetectFromPercent((float)percent);
    }

    public static bool DetectFromPercent(float percent)
    {
        int decimalCount = 0;

        // Counts the digits after the decimal point in the float's default string form, so a whole
        // number keeps decimalCount at 0.
        if (percent.ToString().IndexOf(".") > 0)
        {
            decimalCount = percent.ToString().Split(".")[1].Length;
        }

        // Scales both sides to whole numbers, e.g. 12.5 gives offset 10, range 0..999 and 125
        // winning values, a 12.5% chance; 100 always wins and 0 never does.
        int offset = (int)Mathf.Pow(10, decimalCount);
        int scaledHundred = 100 * offset;
        int scaledPercent = (int)(offset * percent);

        return UnityEngine.Random.Range(0, scaledHundred) < scaledPercent;
    }

    /// <summary>
    /// 抽選できる総数と、キー、候補数を登録したDict要素の中からどれかを引く処理。 
    /// </summary>
    public static T DetermineFromDict<T>(Dictionary<T, int> targetDict)
    {
        // floatのdictに変換して、以下の処理で帳尻を合わせる
        Dictionary<T, float> floatDict = new Dictionary<T, float>();
        foreach (KeyValuePair<T, int> pair in targetDict)
        {
            floatDict.Add(pair.Key, pair.Value);
        }

        return DetermineFromDict(floatDict);
    }

    /// <summary>
    /// 抽選できる総数と、キー、候補数を登録したDict要素の中からどれかを引く処理。 
    /// </summary>
    public static T DetermineFromDict<T>(Dictionary<T, float> targetDict)
    {
        // 母数を確認する。
        float totalWeight = 0f;
        foreach(float num in targetDict.Values)
        {
            totalWeight += num;
        }

        // Example: weights {A:1, B:3} sum to 4; a draw of 2.5 drops to 1.5 after A and to -1.5
        // after B, so B is returned.
        float luckCount = UnityEngine.Random.Range(0f, totalWeight);
        foreach (KeyValuePair<T, float> pair in targetDict)
        {
            luckCount -= pair.Value;
            if (luckCount < 0f)
            {
                return pair.Key;
            }
        }

        Debug.LogError("抽選ができませんでした");
        // Reached when the draw lands exactly on the total or all weights are zero; returns the
        // first key in enumeration order, and an empty dictionary throws here.
        return new List<T>(targetDict.Keys)[0];
    }
}
