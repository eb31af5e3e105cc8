/*
 * After the base click handling, opens the leaderboard through the RankingManager singleton.
 */
using UnityEngine;

/// <summary>
/// ランキングボタン
/// </summary>
public class RankingButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();

        SingletonMonoBehaviour<RankingManager>.Instance.ShowLeaderBoard();
    }
}
