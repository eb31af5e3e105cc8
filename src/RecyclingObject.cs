/*
 * A base component with Init and Release hooks that the pool calls when an object is taken and
 * when it is returned.
 */
using UnityEngine;

//リサイクルできるオブジェクトにつけるクラス
public class RecyclingObject : MonoBehaviour
{
	public virtual void Init()
	{
	}

	public virtual void Release()
	{
	}
}
