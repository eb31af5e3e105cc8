using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ハイスコアつけてくれるスクリプトなんだぜ
/// </summary>
[ExecuteInEditMode]
public class TitleBestLabel : BestLabel
{
}
