using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// コイン数をつけてくれるスクリプトなんだぜ
/// </summary>
public class TitleCoinLabel : BestLabel
{
}
