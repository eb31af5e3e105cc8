/*
 * Passes leaderboard calls to the Java plugin held by CommonNativeManager, by method name. The two
 * reportScore calls share one name and differ only in argument count, so the Java side needs a
 * method for each argument list. ShowLeaderBoard raises OnShowLeaderBoard before calling the
 * plugin.
 */
using UnityEngine;
using System;

/// <summary>
/// ランキング（リーダーボード）を扱う
/// </summary>
public class RankingManager : SingletonMonoBehaviour<RankingManager>
{
	public event Action OnShowLeaderBoard = () => { };

	/// <summary>
	/// リーダーボードを表示する
	/// </summary>
	public void ShowLeaderBoard()
	{
		this.OnShowLeaderBoard();
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showLeaderBoard");
	}

	/// <summary>
	/// スコアを送信する
	/// </summary>
	public void ReportScore(int score)
	{
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", score);
	}

	/// <summary>
	/// ステージごとのスコアを送信する
	/// </summary>
	public void ReportScore(int stageNo, int score)
	{
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", stageNo, score);
	}
}
