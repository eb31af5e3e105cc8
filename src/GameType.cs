using System;

/// <summary>
/// 起動したゲームの種類
/// </summary>
[Flags]
public enum GameType
{
    /// <summary>
    /// Each value is a single bit, so modes can be combined and tested with HasFlag.
    /// </summary>
    Mini = 1 << 0,
    ModeSelect = 1 << 1,
    LevelSelect = 1 << 2
}
