/*
 * Keeps a copy of a Rigidbody's angular and linear velocity vectors taken by Set, readable later
 * through read-only properties.
 */
using UnityEngine;

public class VelocityTmp : MonoBehaviour
{
	private Vector3 _angularVelocity;
	public Vector3 AngularVelocity
	{
		get
		{
			return _angularVelocity;
		}
	}

	private Vector3 _velocity;
	public Vector3 Velocity
	{
		get
		{
			return _velocity;
		}
	}

    public void Set(Rigidbody rigidbody)
    {
		_angularVelocity = rigidbody.angularVelocity;
		_velocity        = rigidbody.velocity;
    }
}
