using UnityEngine;

/// <summary>
/// 画面の形に合わせて UI を調整する基底クラス.
/// </summary>
public class UIAdjuster : MonoBehaviour
{
	protected virtual void Awake()
	{
		AdjustUI();
	}

	protected virtual void AdjustUI()
	{
	}

	/// <summary>
	/// iPad の画面か. 縦横比が 1.5 未満なら iPad とみなす.
	/// </summary>
	protected bool IsIpad()
	{
		return (float)Screen.height / Screen.width < 1.5f;
	}
}
