/*
 * Shows the ball selector as a looping horizontal carousel of balls numbered 1 to 10. Start
 * replaces the scene's placeholder objects with ball prefabs centred on the current ball or on the
 * newest gacha ball. Each frame, Update rescales balls by their distance from x = 0 and moves a
 * ball that leaves the screen to the other end. It then refreshes the Start and lock buttons for
 * the middle ball, and finally either reads touches or plays a button slide. _canTapButton is
 * shared by the buttons and the touch code, and _stopUpdate freezes everything once a ball is
 * chosen.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class SelectBallController : MonoBehaviour {
	/// <summary>
	/// Ball numbers run from 1 to this value and wrap around; the prefab for ball n sits at
	/// _prefapsInstance[n - 1].
	/// </summary>
	private const int MAX_NUMBER_CHARACTER = 10;
	private const float DISTANCE_BETWEEN_CHARACTER = 2f;
	private const float MIN_SCALE = 0.85f;
	private const float MAX_SCALE = 1.2f;
	private const float MIN_X = -5.15f;
	private const float MAX_X = 5.15f;
	private const float MIN_MOVE_VALUE = 0.008f;
	private const float MAX_MOVE_SPEED = 6f;
	private const float SCALE_MIN_POS_LEFT = -2.18f;
	/// <summary>
	/// This is both the distance at which a ball shrinks to MIN_SCALE and the slide length of one
	/// Next or Previous press, equal to the ball spacing.
	/// </summary>
	private const float SCALE_MIN_POS_RIGHT = 2.00f;
	private const float CENTER_SCREEN_POSITION = 0f;
	private const float X_DIS_NEED = -7f;
	private const float ROTATION_ON_THE_ICE = -15;
	private const float FACTOR_SCALE_ON_THE_ICE = 0.9f;
	private const float FACTOR_SCALE_ICE = 0.85f;

	public ButtonAssistant _start;
	public ButtonAssistant _previous;
	public ButtonAssistant _next;
	public ButtonAssistant _back;
	public GameObject _lockButton;
	public Image _newImage;

	private int _currentCharIndex;

	/// <summary>
	/// Live balls, ordered by number around the ring: new balls join at the end, right of the last
	/// one, or at the front, left of the first.
	/// </summary>
	public List<GameObject> _characters;
	public List<GameObject> _prefapsInstance;
	private GameObject _currentMiddleObj;
	private Vector3 _touchBeganPostion;
	private Vector3 _touchEndPostion;
	private bool _shouldRunSmooth;
	private bool _shouldMoveBack;
	private float _globalDeltaMove;
	private bool _stopUpdate;
	/// <summary>
	/// While false, new presses are ignored and Update plays the button slide instead of reading
	/// touches.
	/// </summary>
	private bool _canTapButton;

	private const float _durationButton = 0.35f;
	private float _moveValue;

	// Use this for initialization
	void Start () {
		// Unity ignores targetFrameRate while vSyncCount is set, so vSync is turned off first.
		QualitySettings.vSyncCount = 0; 
		
		Application.targetFrameRate = 60;

		float border = 1.775f;
		
		float rateHW = (float)Screen.height / Screen.width;

		// Example: at a height/width of 1.333 the distance is about 1.0, giving a size of 4; at
		// 1.778 it is about 0.006, giving a size of about 4.99.
		float cameraDistance = Mathf.Abs((border - rateHW) / 0.44166666f);
		
		cameraDistance = Mathf.Min (1.0f, cameraDistance);
		Camera.main.orthographicSize = 5 - cameraDistance;
		
		_currentCharIndex = UserData.getCurrentBall ();
		
		if (UserData.isGetNewChar ())
		{
			_newImage.gameObject.SetActive (true);
		}
		else 
		{
			_newImage.gameObject.SetActive (false);
		}
		
		_stopUpdate = false;
		
		_canTapButton = true;
		
		_shouldRunSmooth = false;
		
		_shouldMoveBack = false;
		
		_lockButton.SetActive (false);
		
		_start.onClick += () => { 
			onStartTouch();
		};
		
		_previous.onClick += () => { 
			previousBallTouch();
		};
		
		_next.onClick += () => { 
			nextBallTouch();
		};
		
		_back.onClick += () => {
			onBackTouch();
		};

		// Centre the row on the selected ball, or on the newest gacha ball when arriving from the
		// gacha scene.
		int ballIndex = UserData.getCurrentBall ();

		if (SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName == "GachaScene")
		{
			ballIndex = UserData.getNewGachaBall ();
		}

		// Offsets start at minus half the slot count, so the centre slot gets ballIndex. With 5
		// slots and ball 1 the numbers are 9, 10, 1, 2, 3, because a remainder of 0 becomes 10.
		int range = - (int)(_characters.Count / 2f);
		
		List<int> dataBall = new List<int> ();
		List<Vector3> dataPosition = new List<Vector3> ();
		
		for (int i = 0, count = _characters.Count; i < count; i++) {
			int num = (ballIndex + range++ + MAX_NUMBER_CHARACTER) % MAX_NUMBER_CHARACTER;
			if (num == 0)
			{
				num = MAX_NUMBER_CHARACTER;
			}
			dataBall.Add (num);
			GameObject obj = _characters [i];
			dataPosition.Add (obj.transform.position);
			// Each pass takes element 0, removes and destroys it, then steps i and count back, so
			// the loop empties the list while saving each placeholder's position in order.
			_characters.Remove (obj);
			Destroy (obj.gameObject);
			Destroy(obj);
			
			i--;
			count--;
		}
		
		for (int i = 0; i < dataBall.Count; i++) {
			Vector3 pos = dataPosition [i];
			int index = dataBall [i];
			if (index > MAX_NUMBER_CHARACTER)
			{
				index = 1;
			}
			
			GameObject instance = Instantiate (_prefapsInstance [index - 1], transform);
			instance.GetComponent<BallBehaviour> ().Index = index;
			instance.transform.localScale = new Vector3 (MIN_SCALE, MIN_SCALE, MIN_SCALE);
			instance.SetActive (true);
			if (!UserData.isUnlockBall (index))
			{
				foreach(GameObject go in instance.GetChildren())
				{
					if (go.tag == "LockBall")
					{
						go.SetActive(true);
					}
				}
			}
			
			_characters.Add (instance);
			instance.transform.position = new Vector3 (pos.x, pos.y, pos.z);
		}
	}

	void activeBall(int index)
	{
		if (UserData.isUnlockBall (index))
		{
			GameObject obj = _characters[index];
			obj.transform.position = new Vector3(obj.transform.position.x, 0, obj.transform.position.z);
			// The tween id is the object itself, so inactiveBall can pause it with
			// DOTween.Pause(obj).
			obj.transform.DOJump(new Vector3(obj.transform.position.x, 0, obj.transform.position.z), 2f, 1, 0.5f).SetLoops(-1).SetId(obj);
		}
	}
	
	void inactiveBall(int index)
	{
		if (UserData.isUnlockBall (index))
		{
			GameObject obj = _characters [index];
			DOTween.Pause (obj);
			obj.transform.position = new Vector3(obj.transform.position.x, 0, obj.transform.position.z);
		}
	}

	void onBackTouch()
	{
		if (!_canTapButton)
		{
			return;
		}
		
		// Resets the current ball to the last used one before leaving; if the previous scene was
		// the gacha scene, it goes to Result instead.
		UserData.setCurrentBall (UserData.getLastUseBall());
		
		_canTapButton = false;
		
		string beforeSceneName = SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName;
		
		if (beforeSceneName == "GachaScene") {
			beforeSceneName = "Result";
		}
		
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(beforeSceneName);
	}
	
	void onStartTouch()
	{
		if (!_canTapButton)
		{
			return;
		}
		
		_canTapButton = false;
		
		// The chosen ball is the one nearest x = 0, not the list middle that drives the buttons.
		setMoveBackObj ();
		
		int ballIndex = _currentMiddleObj.GetComponent<BallBehaviour> ().Index;
		
		if (!UserData.isUnlockBall (ballIndex))
		{
			return;
		}
		
		// Freezes Update so the carousel stays still during the fade; only the chosen ball is left
		// visible below.
		_stopUpdate = true;
		
		UserData.setCurrentBall (ballIndex);
		
		UserData.setLastUseBall (ballIndex);
		
		if (UserData.CHEAT_SELECT_GACHA)
		{
			foreach(GameObject go in _currentMiddleObj.GetChildren())
			{
				if (go.tag == "LockBall")
				{
					go.SetActive(false);
				}
			}
		}
		
		foreach(GameObject obj in _characters)
		{
			if (obj.GetComponent<BallBehaviour>().Index != ballIndex)
			{
				obj.SetActive(false);
			}
		}
		
		string beforeSceneName = SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName;
		
		if (beforeSceneName == "GachaScene") {
			beforeSceneName = "Result";
		}
		
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(beforeSceneName);
	}

	void nextBallTouch()
	{
		if (!_canTapButton)
		{
			return;
		}
		
		_canTapButton = false;
		
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
		
		// Slides the row left by one spacing, bringing the right neighbour to the centre; Previous
		// uses +2 to go the other way.
		_moveValue = - SCALE_MIN_POS_RIGHT;
	}

	void previousBallTouch()
	{
		if (!_canTapButton)
		{
			return;
		}
		
		_canTapButton = false;
		
		SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Button");
		
		_moveValue = SCALE_MIN_POS_RIGHT;
	}

	void checkButtonDepenseMiddle()
	{
		// Middle of the list: 5 balls give (int)3.0 = 3, so index 2; 4 balls give (int)2.5 = 2, so
		// index 1.
		int middleIndex = (int)(_characters.Count / 2f + 0.5f);
		int ballIndex = _characters [middleIndex - 1].GetComponent<BallBehaviour> ().Index;
		if (UserData.isGetNewChar())
		{
			if (ballIndex == _currentCharIndex)
			{
				_newImage.gameObject.SetActive(true);
			}
			else 
			{
				_newImage.gameObject.SetActive(false);	
			}
		}

		if (UserData.isUnlockBall (ballIndex))
		{
			_start.gameObject.SetActive(true);
			_lockButton.SetActive(false);
		}
		else 
		{
			_start.gameObject.SetActive(false);
			_lockButton.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_stopUpdate)
		{
			return;
		}
		
		updateScale ();
		
		removeAnCreateBallByPosition ();
		
		checkButtonDepenseMiddle ();
		
		if (_canTapButton)
		{
			updateInput ();
		}
		else 
		{
			// move button
			float value = _moveValue * MAX_MOVE_SPEED * Time.deltaTime / _durationButton;
			// Each frame moves _moveValue * 6 * deltaTime / 0.35, about 28.6% of the remainder at
			// 60 fps. A press of -2 moves -0.571 first and leaves -1.429.
			_moveValue -= value;
			
			foreach(GameObject obj in _characters)
			{
				obj.transform.AddPositionX(value);
				// Taps reopen once less than 0.0016 remains. After a swipe ends this branch also
				// runs, with _moveValue already that small, so it reopens taps at once and the
				// glide continues in updateInput.
				if (Mathf.Abs (_moveValue) <= MIN_MOVE_VALUE * 0.2f)
				{
					_canTapButton = true;
				}
			}	
		}
	}

	void updateScale()
	{
		foreach (GameObject obj in _characters) {
			// Example: x = 1 gives a factor of 1 - 1/2 = 0.5 and a scale of 0.85 + 0.35 * 0.5 =
			// 1.025. An |x| of 2 or more gives 0.85, and x = 0 gives 1.2.
			float distance = Mathf.Abs(obj.transform.position.x);
			float factor = 1 - distance / SCALE_MIN_POS_RIGHT;
			factor = Mathf.Max(factor, 0);
			factor = Mathf.Min(factor, 1);

			float scale = MIN_SCALE + (MAX_SCALE - MIN_SCALE) * factor;
			obj.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	void removeAnCreateBallByPosition()
	{
		// At most one ball is recycled per frame, because each case returns after acting.
		for (int i = 0; i < _characters.Count; i++) {
			GameObject obj = _characters [i];
			if (obj.transform.position.x < MIN_X)
			{
				// The new ball takes the number after the last ball's, wrapping 10 to 1, and sits
				// one spacing to its right.
				int outIndex = _characters[_characters.Count - 1].GetComponent<BallBehaviour>().Index;
				Vector3 outPosition = _characters[_characters.Count - 1].transform.position;
				_characters.Remove(obj);
				Destroy(obj.gameObject);
				Destroy(obj);
				int num = outIndex + 1;
				if (num > MAX_NUMBER_CHARACTER)
				{
					num = 1;
				}
				
				GameObject instance = Instantiate (_prefapsInstance [num - 1], transform);
				instance.GetComponent<BallBehaviour> ().Index = num;
				instance.transform.localScale = new Vector3 (MIN_SCALE, MIN_SCALE, MIN_SCALE);
				instance.SetActive (true);
				if (!UserData.isUnlockBall (num))
				{
					foreach(GameObject go in instance.GetChildren())
					{
						if (go.tag == "LockBall")
						{
							go.SetActive(true);
						}
					}
				}
				
				_characters.Add (instance);
				instance.transform.position = new Vector3 (outPosition.x + DISTANCE_BETWEEN_CHARACTER, outPosition.y, outPosition.z);
				
				return;
			}
		}
		
		for (int i = 0; i < _characters.Count; i++) {
			GameObject obj = _characters [i];
			if (obj.transform.position.x > MAX_X)
			{
				// Mirror case: the number before the first ball's, wrapping 1 to 10, placed one
				// spacing to its left at the front.
				int firstIndex = _characters[0].GetComponent<BallBehaviour>().Index;
				Vector3 firstPosition = _characters[0].transform.position;
				
				_characters.Remove(obj);
				Destroy(obj.gameObject);
				Destroy(obj);
				
				int num = firstIndex - 1;
				if (num < 1)
				{
					num = MAX_NUMBER_CHARACTER;
				}
				
				GameObject instance = Instantiate(_prefapsInstance[num - 1], transform);
				instance.GetComponent<BallBehaviour>().Index = num;
				instance.transform.localScale = new Vector3(MIN_SCALE, MIN_SCALE, MIN_SCALE);
				instance.SetActive(true);
				if (!UserData.isUnlockBall (num))
				{
					foreach(GameObject go in instance.GetChildren())
					{
						if (go.tag == "LockBall")
						{
							go.SetActive(true);
						}
					}
				}

				_characters.Insert(0, instance);
				instance.transform.position = new Vector3(firstPosition.x - DISTANCE_BETWEEN_CHARACTER, firstPosition.y, firstPosition.z);
				
				return;
			}
		}
	}
	
	void updateInput()
	{
		if (_shouldMoveBack)
		{
			float offset = _currentMiddleObj.transform.position.x;
			
			offset *= -1;
			
			// Within 0.075 the rest of the offset is applied in one step. Otherwise a tenth of a
			// second's worth is applied, about 1/6 per frame at 60 fps; for example, a ball at x =
			// 0.6 moves by -0.1.
			if (Mathf.Abs (offset) <= 0.075f)
			{
				_canTapButton = true;
				_shouldMoveBack = false;
				
				foreach(GameObject obj in _characters)
				{
					obj.transform.AddLoacalPositionX(offset);
				}

				return;
			}
			
			float duration = 0.1f;
			float value = offset * Time.deltaTime / duration;
			
			foreach(GameObject obj in _characters)
			{
				obj.transform.AddPositionX(value);
			}
		}
		
		if(Input.touchCount > 0)
		{
			Touch first = Input.GetTouch(0);
			
			if(first.phase == TouchPhase.Began) {
				_touchBeganPostion = Camera.main.ScreenToWorldPoint(first.position);
				
				_shouldRunSmooth = false;
				
				_shouldMoveBack = false;
			}
			
			if (first.phase == TouchPhase.Moved) {
				
				Vector3 movedPosition = Camera.main.ScreenToWorldPoint(first.position);
				
				// The drag moves by the change since the last sample, which is then stored, so the
				// row follows the finger.
				float value = movedPosition.x - _touchBeganPostion.x;
				
				_touchBeganPostion = movedPosition;
				
				foreach(GameObject obj in _characters)
				{
					obj.transform.AddPositionX(value);
				}
			}
			
			if (first.phase == TouchPhase.Ended) {
				_touchEndPostion = Camera.main.ScreenToWorldPoint(first.position);
				
				// Because _touchBeganPostion holds the last sample, this is only the final
				// movement step, and it becomes the per-frame glide speed.
				float toMoveValue = _touchEndPostion.x - _touchBeganPostion.x;
				
				_canTapButton = false;
				
				_shouldRunSmooth = true;
				
				_globalDeltaMove = toMoveValue;
			}
		}
		
		if (_shouldRunSmooth)
		{
			// The step decays by 0.99 for each ball, so with five balls it shrinks by about 5% per
			// frame, and every ball moves by the same step. Below MIN_MOVE_VALUE the row snaps to
			// the nearest ball.
			_globalDeltaMove *= Mathf.Pow(0.99f, _characters.Count);
			foreach(GameObject obj in _characters)
			{
				obj.transform.AddPositionX(_globalDeltaMove);
			}
			
			if (Mathf.Abs(_globalDeltaMove) <= MIN_MOVE_VALUE)
			{
				_shouldRunSmooth = false;
				
				_globalDeltaMove = 0;
				
				_shouldMoveBack = true;
				
				setMoveBackObj();
			}
		}
	}

	void setMoveBackObj()
	{
		// Linear scan for the smallest |x|; on a tie, the earlier ball in the list wins.
		float min = Mathf.Abs(_characters[0].transform.position.x);
		
		_currentMiddleObj = _characters[0];
		
		foreach(GameObject obj in _characters)
		{
			float current = Mathf.Abs(obj.transform.position.x);
			
			if (min > current)
			{
				min = current;
				_currentMiddleObj = obj;
			}
		}
	}

	void OnDestroy()
	{
		// Clears the new-character flag that drives the NEW image when the scene is left.
		UserData.setGetNewChar (false);
	}
}
