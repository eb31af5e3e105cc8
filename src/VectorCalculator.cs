/*
 * Two geometry helpers: the angle in degrees from one 2D point to another, and the unit vector
 * pointing from start to goal.
 */
using UnityEngine;

/// <summary>
/// ベクトル計算を扱う
/// </summary>
public static class VectorCalculator
{
    public static float GetAim(Vector2 p1, Vector2 p2)
    {
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;
        // Atan2 gives an angle from the +x axis within -180 to 180 degrees, e.g. an offset of (0,
        // 1) gives 90.
        float rad = Mathf.Atan2(dy, dx);
        return rad * Mathf.Rad2Deg;
    }

    public static Vector3 GetDirection(Vector3 start, Vector3 goal)
    {
        var dir = goal - start;
        var length = dir.magnitude;
        var normalize = dir / length;

        return normalize;
    }
}
