using UnityEngine;

/// <summary>
/// Flags な Enum をインスペクターで複数選択できるようにする属性.
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{
}
