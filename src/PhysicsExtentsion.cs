using UnityEngine;

public static class PhysicsExtentsion
{
	const float RAY_DISPLAY_TIME = 1.0f;

	/// <summary>
	/// レイキャストを投げ、ヒットしたオブジェクトがあればその情報を返す。
	/// かつ、ヒットした場合はray、しなかった場合は方向線を描画する
	/// </summary>
	/// <param name="ray"></param>
	/// <param name="maxDistance"></param>
	/// <param name="layerMask"></param>
	/// <returns></returns>
	public static RaycastHit RaycastAndDraw(Ray ray, float maxDistance, int layerMask)
	{
		return RaycastAndDraw(ray.origin, ray.direction, maxDistance, layerMask);
	}

	/// <summary>
	/// レイキャストを投げ、ヒットしたオブジェクトがあればその情報を返す。
	/// かつ、ヒットした場合はray、しなかった場合は方向線を描画する
	/// </summary>
	/// <param name="origin"></param>
	/// <param name="direction"></param>
	/// <param name="maxDistance"></param>
	/// <param name="layerMask"></param>
	/// <returns></returns>
	public static RaycastHit RaycastAndDraw(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
	{
		//方向線を引く
		RaycastHit hitInfo;
		// On a hit, a blue line is drawn to the hit point. On a miss, a green line is drawn at
		// full length. Lines last one second and show only in the editor.
		if (Physics.Raycast(origin, direction, out hitInfo, maxDistance, layerMask))
		{
			Debug.DrawRay(origin, hitInfo.point - origin, Color.blue, RAY_DISPLAY_TIME);

			return hitInfo;
		}

		Debug.DrawRay(origin, direction * maxDistance, Color.green, RAY_DISPLAY_TIME);
		// On a miss, the returned hit has a null collider. Check hitInfo.collider to tell a hit
		// from a miss.
		return hitInfo;
	}
}
