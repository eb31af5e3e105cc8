/*
 * Drives the player ball. Start sets its sprite from the current ball in UserData and measures the
 * screen in world units. In the Game scene, Start also resets the ball. Update scales a ground
 * shadow by the ball's height. While the game is playing, Update allows one jump per touch and
 * wraps the ball across the horizontal screen edges, pausing cloth and physics briefly. It also
 * clears small upward speed. Jump and ActiveForce push the ball toward GameDirection.ActiveGoal.
 */
using UnityEngine;
using DG.Tweening;

public class BallBehaviour : MonoBehaviour
{
	private Rigidbody2D _rigitBody;

	private Vector2 _screenSize;

	public GameObject _shadow;

	public static BallBehaviour Instance;
	public int Index = 0;

	public GameObject _leftGoal;
	public GameObject _rightGoal;

	private Cloth _clothEffectLeft;
	private Cloth _clothEffectRight;

	public float VecX;
	public float VecY;
	public Vector3 _ballSize;

	private bool IsTouched = false;

	bool isGameScene = false;

	private void Start()
	{
		Instance = this;

		// orthographicSize is half the view height, so size 10 at aspect 0.5625 gives a screen of
		// 20 by 11.25 units.
		float height = 2f * Camera.main.orthographicSize;
		float width = height* Camera.main.aspect;

		_rigitBody = GetComponent<Rigidbody2D>();

		_ballSize = GetComponent<Renderer>().bounds.size;

		var ball = UserData.getCurrentBall();
		string path = string.Format("Images/GameObjectSprites/main_ball_{0}", ball);
		Sprite sprite = Resources.Load<Sprite>(path);
		GetComponent<SpriteRenderer>().sprite = sprite;

		isGameScene = SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName == "Game";
		if(isGameScene)
		{
			Restart();

			_shadow.transform.position = new Vector3(transform.position.x, -8.7f, 5);
			_screenSize = new Vector2(width, height);
		}

		// Each goal needs at least one Cloth among its children; the first one found is used.
		_clothEffectLeft = _leftGoal.GetComponentsInChildren<Cloth>()[0];
		_clothEffectRight = _rightGoal.GetComponentsInChildren<Cloth>()[0];
	}

	public void Restart()
	{
		transform.position = new Vector3(0, 0, 3);
		_rigitBody.velocity = new Vector2(0, 0);
		_rigitBody.angularVelocity = 0;
	}

	private void Update()
	{
		if (!isGameScene)
		{
			return;
		}

		_shadow.transform.position = new Vector3(transform.position.x, -8.7f, 5);

		// The shadow sits at y -8.7. Its scale is 1 minus the distance divided by the screen
		// height, so a ball 10 units above it on a 20-unit screen gives 0.5. A negative result
		// becomes 0.005.
		var diff = 1 - Vector2.Distance(_shadow.transform.position, transform.position) / _screenSize.y;
		if (diff < 0)
		{
			diff = 0.005f;
		}

		_shadow.transform.localScale = new Vector3(diff, diff, diff);

		if (!GameManager.Instance.IsPlayingGame)
		{
			return;
		}

		if(!IsTouched)
		{
			// A held touch jumps only once, because IsTouched clears only after every finger
			// lifts. Touches in the top 80 pixels are ignored.
			if (Input.touchCount > 0)
			{
				if(Input.GetTouch(0).position.y <= Screen.height - 80.0f)
				{
					Jump();
					IsTouched = true;
				}
			}
		}
		else
		{
			if (Input.touchCount <= 0)
			{
				IsTouched = false;
			}
		}

		// The ball wraps only once it is wholly past the edge, that is, past half the screen width
		// plus half its own width.
		if (transform.position.x < (-_screenSize.x) * 0.5f - _ballSize.x * 0.5f)
		{
			_clothEffectLeft.enabled = false;
			_clothEffectRight.enabled = false;
			float diffX = 0;
			// When the ball is within 2 units of the left goal's height, it lands 3 units inside
			// the edge, past the hoop there. Both branches measure against the left goal.
			if(transform.position.y >= _leftGoal.transform.position.y - 2)
			{
				if (transform.position.y <= _leftGoal.transform.position.y + 2)
				{
					diffX = 3.0f;
				}
			}

			// The body turns kinematic so physics does not act during the teleport. The sequence
			// restores physics and both cloths after 0.05 s.
			_rigitBody.isKinematic = true;
			// With a width of 11.25 the ball reappears at x 5.625, or at 2.625 when it is near the
			// goal's height.
			transform.position = new Vector3(_screenSize.x * 0.5f - diffX, transform.position.y, 2);
			var seq = DOTween.Sequence();
			seq.PrependInterval(0.05f);
			seq.AppendCallback(() => 
			{
				_clothEffectLeft.enabled = true;
				_clothEffectRight.enabled = true;
				_rigitBody.isKinematic = false; 
			});
		}
		else if (transform.position.x > _screenSize.x * 0.5f + _ballSize.x * 0.5f)
		{
			_clothEffectLeft.enabled = false;
			_clothEffectRight.enabled = false;
			_rigitBody.isKinematic = true;
			float diffX = 0;
			if (transform.position.y >= _leftGoal.transform.position.y - 2)
			{
				if (transform.position.y <= _leftGoal.transform.position.y + 2)
				{
					diffX = 3.0f;
				}
			}
			transform.position = new Vector3((-_screenSize.x) * 0.5f + diffX, transform.position.y, 2);
			var seq = DOTween.Sequence();
			seq.PrependInterval(0.05f);
			seq.AppendCallback(() => 
			{
				_clothEffectLeft.enabled = true;
				_clothEffectRight.enabled = true;
				_rigitBody.isKinematic = false; 
			});
		}

		// Any upward speed between 0 and 1.5 is set to zero, which cuts the slow top of each rise.
		if (_rigitBody.velocity.y < 1.5f)
		{
			if (_rigitBody.velocity.y > 0)
			{
				_rigitBody.velocity = new Vector2(_rigitBody.velocity.x, 0);
			}
		}
	}

	public void Jump()
	{
		if (GameDirection.Instance.IsEndGame)
		{
			return;
		}
		
		if(!GameManager.Instance.IsPlayingGame)
		{
			return;
		}

		if (GameManager.Instance.IsPauseGame)
		{
			return;
		}
		
		SEManager.Instance.PlaySE("SE_Jump");
		// ActiveGoal acts as a sign, flipping both the horizontal push and the spin toward the
		// active goal.
		_rigitBody.velocity = new Vector2(VecX * GameDirection.Instance.ActiveGoal, VecY);
		_rigitBody.angularVelocity = -500.0f * GameDirection.Instance.ActiveGoal;
	}

	public void ActiveForce()
	{
		_rigitBody.velocity = new Vector2(5f * GameDirection.Instance.ActiveGoal, _rigitBody.velocity.y);
		_rigitBody.angularVelocity = -110f * GameDirection.Instance.ActiveGoal;
	}

	public Vector2 GetVelocity()
	{
		return _rigitBody.velocity;
	}

	public void ActiveBall()
	{
		// Gravity scale 2 applies only from the moment this is called.
		_rigitBody.gravityScale = 2.0f;
	}
}
