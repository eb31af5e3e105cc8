/*
 * Fills the ending screen's labels once at Start with the high score, the total coins and the last
 * game's score. The gacha button is enabled and the can-get-ball sprite shown only when the player
 * holds at least 15 coins.
 */
using UnityEngine;

public class EndingManager : MonoBehaviour {

	[SerializeField] UILabel _bestScoreLabel;
	[SerializeField] UILabel _coinQuantity;
	[SerializeField] UISprite _canGetBallSprite;
	[SerializeField] UILabel _scoreLabel;
	[SerializeField] UISprite _gachaItem;

	// Use this for initialization
	void Start () {
		int bestScore = UserData.HighScore;
		_bestScoreLabel.text = bestScore + "";

		int gamecoin = UserData.TotalCoin;
		_coinQuantity.text = gamecoin +"";

		int score = CacheData.Entity.CurrentScore;
		_scoreLabel.text = score + "";
		
		if (gamecoin >= 15) 
		{
			_gachaItem.GetComponent<UIButton> ().isEnabled = true;
			_canGetBallSprite.alpha = 255;
		}
		else 
		{
			_gachaItem.GetComponent<UIButton> ().isEnabled = false;
			_canGetBallSprite.alpha = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
