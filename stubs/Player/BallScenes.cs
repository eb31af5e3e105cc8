// Stand-in for the Result, SelectBallScene and GachaScene scene files (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
    static void Result() { Camera(); }
    static void SelectBall() { Camera(); }
    static void Gacha() { Camera(); }
}
