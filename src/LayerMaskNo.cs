/// <summary>
/// Layerを指定する際のスクリプト
/// </summary>
public static class LayerMaskNo
{
    /// <summary>
    /// Single-bit masks, each 1 &lt;&lt; the index of the same name in LayerNo, e.g. PLAYER 1024 =
    /// 1 &lt;&lt; 10.
    /// </summary>
    public const int BACK = 256;
    public const int DEFAULT = 1;
    public const int EFFECT = 512;
    public const int IGNORE_RAYCAST = 4;
    public const int OBJECTS = 2048;
    public const int PLAYER = 1024;
    public const int POP_UP = 4096;
    public const int TRANSPARENT_FX = 2;
    public const int UI = 32;
    public const int WATER = 16;
}
