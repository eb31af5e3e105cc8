/*
 * Keeps a copy of a Rigidbody2D's angular and linear velocity taken by Set, readable later through
 * read-only properties.
 */
using UnityEngine;

public class Velocity2DTmp : MonoBehaviour
{
	private float _angularVelocity;
	public float AngularVelocity
	{
		get
		{
			return _angularVelocity;
		}
	}

	private Vector2 _velocity;
	public Vector2 Velocity
	{
		get
		{
			return _velocity;
		}
	}

    public void Set(Rigidbody2D rigidbody2D)
    {
		_angularVelocity = rigidbody2D.angularVelocity;
		_velocity        = rigidbody2D.velocity;
    }
}
