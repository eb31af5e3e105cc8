// Stand-in for the Game scene file (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
    static void Game() { Camera(10f); }
}
