/*
 * Trigger zones of a hoop recognise the ball by its rigidbody's MainBall tag and play a swish or a
 * rim-bounce sound. The top, middle and bottom gates set GameDirection flags in order. A goal
 * counts only when the ball enters the top, then the middle while top is set, then the bottom
 * while middle is set. Leaving a gate clears its flag, so a ball rising from below never scores.
 */
using UnityEngine;

public class GoalBehaviour : MonoBehaviour
{
	public enum TypeGate
	{
		GateTop,
		GateMiddle,
		GateBottom,
		GateWall,
	}

	public GoalBehaviour.TypeGate _type;

	void Start()
	{

	}

	void Update()
	{

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(!gameObject.activeSelf)
		{
			return;
		}

		// Colliders without a rigidbody are ignored, since the tag is read from the rigidbody.
		if (other.attachedRigidbody == null)
		{
			return;
		}

		if (other.attachedRigidbody.tag != "MainBall")
		{
			return;
		}

		if(_type != TypeGate.GateWall)
		{
			SEManager.Instance.PlaySE("SE_Swish");
		}
		else
		{
            SEManager.Instance.PlaySE("SE_BounceHoop");
		}

		switch (_type)
		{
			case GoalBehaviour.TypeGate.GateWall:
			{
				break;
			}	
			case GoalBehaviour.TypeGate.GateTop:
				{
					GameDirection.Instance.CollideTop = true;
				}
				break;
			case GoalBehaviour.TypeGate.GateMiddle:
				{
					if(GameDirection.Instance.CollideTop)
					{
						GameDirection.Instance.CollideMiddle = true;
					}
				}
				break;
			case GoalBehaviour.TypeGate.GateBottom:
				{
					if (GameDirection.Instance.CollideMiddle)
					{
						GameDirection.Instance.CollideBottom = true;
						// ChangeGoal fires once the top-middle-bottom chain completes.
						GameDirection.Instance.ChangeGoal();
					}
				}
				break;
		}

	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(!gameObject.activeSelf)
		{
			return;
		}

		if (other.attachedRigidbody == null)
		{
			return;
		}

		if (other.attachedRigidbody.tag != "MainBall")
		{
			return;
		}

		switch (_type)
		{
			case GoalBehaviour.TypeGate.GateWall:
			{
				break;
			}
			case GoalBehaviour.TypeGate.GateTop:
				{
					GameDirection.Instance.CollideTop = false;
				}
				break;
			case GoalBehaviour.TypeGate.GateMiddle:
				{
					GameDirection.Instance.CollideMiddle = false;
				}
				break;
			case GoalBehaviour.TypeGate.GateBottom:
				{
					GameDirection.Instance.CollideBottom = false;
				}
				break;
		}
	}
}
