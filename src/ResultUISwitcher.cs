/*
 * Enables or disables every other MonoBehaviour on this object and its children once, at Start.
 * The choice depends on how the last game ended and on the project's game type. The result is
 * GameOver when the game was not cleared, AllClear when the cleared stage number reaches StageNum
 * or the build is Mini, and Clear otherwise. Components are enabled only if both inspector flag
 * sets contain the current values.
 */
using System;
using UnityEngine;

/// <summary>
/// このオブジェクトの下にあるコンポーネントをオブジェクトごとにスイッチさせるスクリプト
/// </summary>
[ExecuteInEditMode]
public class ResultUISwitcher : MonoBehaviour
{
    /// <summary>
    /// Single-bit values, so the inspector can tick several results and HasFlag can test one.
    /// </summary>
    [Flags]
    enum ResultType
    {
        GameOver  = 1,
        AllClear  = 1 << 1,
        Clear     = 1 << 2
    };

    [SerializeField]
    [EnumFlags]
    ResultType _targetResultType;

    [SerializeField]
    [EnumFlags]
    GameType _targetGameType;

    // ------------------------------- MonoBehaviour methods -------------------------------

    void Start()
    {
        UpdateState();
    }

    // ------------------------------- Private methods -------------------------------

    void UpdateState()
    {
        // リザルトタイプ指定
        ResultType resultType = ResultType.GameOver;
        if (CacheData.Entity.IsClear)
        {
            if (CacheData.Entity.StageNo >= UnityProjectSetting.Entity.StageNum
                || UnityProjectSetting.Entity.GameType == GameType.Mini)
            {
                // オールクリア。ミニ版では常にオールクリア
                resultType = ResultType.AllClear;
            }
            else
            {
                resultType = ResultType.Clear;
            }
        }
        else
        {
            resultType = ResultType.GameOver;
        }

        // 状態
        bool enabled = _targetResultType.HasFlag(resultType)
                    && _targetGameType.HasFlag(UnityProjectSetting.Entity.GameType);

        // 兄弟要素の有効化フラグをセットする
        var comps = GetComponentsInChildren<MonoBehaviour>();

        foreach (var comp in comps)
        {
            // 自分は除く
            if (comp == this) { continue; }

            comp.enabled = enabled;
        }
    }
}
