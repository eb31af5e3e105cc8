/// <summary>
/// Layerを指定する際のスクリプト
/// </summary>
public static class LayerNo
{
    /// <summary>
    /// Layer indices; shifting 1 left by one of these gives the matching LayerMaskNo value, e.g. 1
    /// &lt;&lt; 12 = 4096.
    /// </summary>
    public const int BACK = 8;
    public const int DEFAULT = 0;
    public const int EFFECT = 9;
    public const int IGNORE_RAYCAST = 2;
    public const int OBJECTS = 11;
    public const int PLAYER = 10;
    public const int POP_UP = 12;
    public const int TRANSPARENT_FX = 1;
    public const int UI = 5;
    public const int WATER = 4;
}
