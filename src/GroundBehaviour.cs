/*
 * A ground trigger recognises the ball by its MainBall tag and plays a bounce sound. It records
 * contact in IsCollisionGround for other code to read. When GameDirection reports a direction
 * change, the next ground contact pushes the ball toward the new goal once and clears the flag.
 */
using UnityEngine;

public class GroundBehaviour : MonoBehaviour
{
    public bool IsCollisionGround = false;

    public static GroundBehaviour Instance;

    void Start()
    {
        Instance = this;
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.attachedRigidbody == null)
        {
            return;
        }

        if (other.attachedRigidbody.tag != "MainBall")
        {
            return;
        }

		SEManager.Instance.PlaySE("SE_Bounce");

		if (GameDirection.Instance.IsChangeDirection)
        {
            BallBehaviour.Instance.ActiveForce();
            GameDirection.Instance.IsChangeDirection = false;
        }

        IsCollisionGround = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.attachedRigidbody == null)
        {
            return;
        }

        if (other.attachedRigidbody.tag != "MainBall")
        {
            return;
        }

        // Once the game has ended, the contact flag stays true even after the ball leaves.
        if (GameDirection.Instance.IsEndGame)
        {
            return;
        }

        IsCollisionGround = false;
    }
}
