/*
 * Runs a coin-paid capsule draw over 24 numbered balls. Start shows the coin count and starts a
 * blinking tap prompt when there are at least 15 coins. It also sorts the ball numbers into four
 * lists by group and unlock state and seeds the percentage values in UserData. playGachaMachine
 * spends 15 coins, picks a ball with RandomBall, and commits it in changeBallSpriteFrame. It then
 * plays one long DOTween sequence that ends with the result popup and its close button.
 * closeResult shrinks the popup and puts every sprite back. _isStartAnimation blocks a second draw
 * until then.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GachaController : MonoBehaviour {
    [SerializeField]
    public UISprite _handleSprite, _mainBallSprite, _bodySprite, _blackSprite, _tapSprite;
    [SerializeField]
    public UIPanel _resultPopUp;
    [SerializeField]
    public UILabel _coinLabel;
    [SerializeField]
    public UISprite _ballSprite1;
    [SerializeField]
    public UIPanel _resultPanel;
    [SerializeField]
    public UISprite _ballSprite2, _ballGachaSprite, _gachaEffSprite, _resultCloseButton, _newTextSprite;
    private int _currentCharIndex;
    private Vector3 _ballSprite1Pos, _ballSprite2Pos, _ballGachaPos, _mainBallPos;
    /// <summary>
    /// The four lists are filled by getBallArrays. The Red lists take numbers 1–9 and 13–21, and
    /// the Yellow lists take 10–12 and 22–24. Old means UserData.isUnlockBall is true and new means
    /// false, so each number sits in exactly one list.
    /// </summary>
    private List<int> _oldIndexRed = new List<int>();
    private List<int> _newIndexRed = new List<int>();
    private List<int> _oldIndexYellow = new List<int>();
    private List<int> _newIndexYellow = new List<int>();
    public static GachaController Instance;
    public List<GameObject> _prefapsInstance;

    public List<GameObject> _characters;
    private int _totalCoin;
    /// <summary>
    /// Looping blink for the tap prompt. It is created in Start only when coins reach
    /// GACHA_CONDITION_COIN, paused by playGachaMachine and resumed by closeResult.
    /// </summary>
    private Sequence tapSQN;
    private const int PERCENT_OLD_BALL = 5;
    private const int PERCENT_NEW_BALL = 95;
    /// <summary>
    /// Ball numbers run from 1 to MAX_NUMBER_BALL inclusive; there is no ball 0.
    /// </summary>
    private const int MAX_NUMBER_BALL = 24;
    private const int TARGET_ANIMATION = 10;
    /// <summary>
    /// A draw costs this many coins, and the same value is the minimum balance needed to draw.
    /// </summary>
    private const int GACHA_CONDITION_COIN = 15;
    private const float BALL_SHAKE_TIME = 0.03f;
    private const float BALL_SHAKE_DELAYTIME = 0.05f;
    private const float BALL_SHAKE_LAST_TIME = 0.1f;
    private const float BALL_OPEN_TIME = 0.5f;
    private const float EFF_ROTATE_TIME = 2f;
    private const float TAP_FADE_TIME = 0.5f;
    private const float RESULT_SCALE_TIME = 0.2f;
    /// <summary>
    /// _isStartAnimation is set when a draw starts and cleared only inside closeResult's callback,
    /// so taps during the animation or while the result is open are ignored.
    /// </summary>
    private bool _isStartAnimation, _isShowNew;

    /// <summary>
    /// Counts unlocked balls among numbers 1 to 24, so the result is between 0 and 24.
    /// </summary>
    int GetTotalCollectBall() {
        var ret = 0;
        for (int i = 1; i <= MAX_NUMBER_BALL; i++) {
            if (UserData.isUnlockBall(i)) {
                ret++;
            }
        }
        return ret;
    }

    void Start() {
        Instance = this;
        // vSync is turned off because Unity ignores targetFrameRate while vSyncCount is nonzero.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        _gachaEffSprite.alpha = 0;
        _newTextSprite.alpha = 0;
        _resultCloseButton.alpha = 0;
        // The capsule ball is raised 50 local units. The two hit sprites are lowered by half their
        // atlas height and then raised 50; for example, a height of 100 gives no net move. These
        // offsets become the baseline that playGachaMachine captures.
        _ballGachaSprite.transform.localPosition = new Vector3(_ballGachaSprite.transform.localPosition.x, _ballGachaSprite.transform.localPosition.y + 50, _ballGachaSprite.transform.localPosition.z);
        _ballSprite1.transform.localPosition = new Vector3(_ballSprite1.transform.localPosition.x, _ballSprite1.transform.localPosition.y - _ballSprite1.GetAtlasSprite().height * 0.5f + 50, _ballSprite1.transform.localPosition.z);
        _ballSprite2.transform.localPosition = new Vector3(_ballSprite2.transform.localPosition.x, _ballSprite2.transform.localPosition.y - _ballSprite2.GetAtlasSprite().height * 0.5f + 50, _ballSprite2.transform.localPosition.z);
        // Saved once here as the point closeResult restores after the drop tween moves the main
        // ball.
        _mainBallPos = _mainBallSprite.transform.localPosition;

        _totalCoin = UserData.TotalCoin;
        _coinLabel.text = _totalCoin.ToString();
        // The prompt sequence shows the sprite, waits TAP_FADE_TIME, hides it, waits again, and
        // repeats forever because of SetLoops(-1).
        if (_totalCoin >= GACHA_CONDITION_COIN) {
            _tapSprite.alpha = 255;
            tapSQN = DOTween.Sequence();
            tapSQN.AppendCallback(() => {
                _tapSprite.alpha = 255;
            });
            tapSQN.AppendInterval(TAP_FADE_TIME);
            tapSQN.AppendCallback(() => {
                _tapSprite.alpha = 0;
            });
            tapSQN.AppendInterval(TAP_FADE_TIME);
            tapSQN.SetLoops(-1);
        }
        else {
            _tapSprite.alpha = 0;
        }
        getBallArrays();
        // With fewer than 3 balls unlocked, both percentages are forced to 100. Otherwise only the
        // red percentage is set to 95.
        if (GetTotalCollectBall() < 3) {
            UserData.setPercentRedBall(100);
            UserData.setPercentAppearNewChar(100);
        }
        else {
            UserData.setPercentRedBall(PERCENT_NEW_BALL);
        }
    }

    /// <summary>
    /// Commits the drawn ball: it stores it as the current and last-used ball, picks the sprites,
    /// adjusts the percentages, flags whether it is new and unlocks it. total and _isShowNew are
    /// read before setUnLockBall, so they describe the state before this draw. Unlocking earlier
    /// would make every draw count as old.
    /// </summary>
    void changeBallSpriteFrame(int targetIndex) {
        UserData.setCurrentBall(targetIndex);
        UserData.setLastUseBall(targetIndex);
        var isYellow = true;
        // Numbers 10–12 and 22–24 get the _2 sprites and all others the _1 sprites. For example,
        // 11 gives gacha_hit_2 and 5 gives gacha_hit_1.
        if ((targetIndex >= 10 && targetIndex <= 12) || (targetIndex >= 22 && targetIndex <= 24)) {
            isYellow = false;
        }
        _ballGachaSprite.spriteName = string.Format("gacha_ball_{0}", targetIndex);
        if (isYellow) {
            _ballSprite1.spriteName = "gacha_hit_1";
            _mainBallSprite.spriteName = "gacha_capsule_1";
        }
        else {
            _ballSprite1.spriteName = "gacha_hit_2";
            _mainBallSprite.spriteName = "gacha_capsule_2";
        }
        int total = GetTotalCollectBall();
        // A repeat ball with at least 3 unlocked raises the new-char percentage by 3, for example
        // from 30 to 33. A new ball with at least 2 unlocked resets the values to 95 and 30. A new
        // ball with fewer unlocked leaves both unchanged.
        if (UserData.isUnlockBall(targetIndex)) {
            if (total >= 3) {
                UserData.setPercentAppearNewChar(UserData.getPercentAppearNewChar() + 3);
            }
        }
        else {
            if (total >= 2) {
                UserData.setPercentRedBall(PERCENT_NEW_BALL);
                UserData.setPercentAppearNewChar(30);
            }
        }
        _isShowNew = !UserData.isUnlockBall(targetIndex);
        // SelectBallController centres this ball and shows NEW for it when coming from here.
        UserData.setNewGachaBall(targetIndex);
        if (_isShowNew) {
            UserData.setGetNewChar(true);
        }
        // Unlocking and then rebuilding the lists keeps this ball out of the new lists for the
        // next RandomBall call.
        UserData.setUnLockBall(targetIndex, true);
        getBallArrays();
    }

    /// <summary>
    /// Picks uniformly from the locked Red-list numbers first. Only when all of those are unlocked
    /// does it pick from the locked Yellow-list numbers. Once all 24 are unlocked, it picks any of
    /// them; the integer Random.Range excludes its maximum, so MAX_NUMBER_BALL + 1 allows 24.
    /// </summary>
    int RandomBall() {
        if (_newIndexRed.Count > 0) {
            return _newIndexRed[Random.Range(0, _newIndexRed.Count)];
        }
        if (_newIndexYellow.Count > 0) {
            return _newIndexYellow[Random.Range(0, _newIndexYellow.Count)];
        }
        return Random.Range(1, MAX_NUMBER_BALL + 1);
    }

    void Update() {

    }

    void getBallArrays() {
        // Clearing first lets the method run after every draw without duplicating entries.
        _oldIndexRed.Clear();
        _newIndexRed.Clear();
        _oldIndexYellow.Clear();
        _newIndexYellow.Clear();
        for (int i = 1; i <= MAX_NUMBER_BALL; i++) {
            if (i <= 12) {
                if (i <= 9) {
                    if (UserData.isUnlockBall(i)) {
                        _oldIndexRed.Add(i);
                    }
                    else {
                        //red ball
                        _newIndexRed.Add(i);
                    }
                }
                else {
                    if (UserData.isUnlockBall(i)) {
                        _oldIndexYellow.Add(i);
                    }
                    else {
                        _newIndexYellow.Add(i);
                    }
                }
            }
            else {
                if (i <= 21) {
                    if (UserData.isUnlockBall(i)) {
                        _oldIndexRed.Add(i);
                    }
                    else {
                        //red ball
                        _newIndexRed.Add(i);
                    }
                }
                else {
                    if (UserData.isUnlockBall(i)) {
                        _oldIndexYellow.Add(i);
                    }
                    else {
                        _newIndexYellow.Add(i);
                    }
                }
            }
        }
    }

    public void playGachaMachine() {
        // Both the animation flag and the balance must allow a draw; otherwise the tap does
        // nothing.
        if (!_isStartAnimation && _totalCoin >= GACHA_CONDITION_COIN) {

            _resultCloseButton.alpha = 0;
            // Current local positions are captured before any tween runs, so closeResult can put
            // the sprites back exactly.
            _ballSprite1Pos = _ballSprite1.transform.localPosition;
            _ballSprite2Pos = _ballSprite2.transform.localPosition;
            _ballGachaPos = _ballGachaSprite.transform.localPosition;
            tapSQN.Pause();
            _tapSprite.alpha = 0;
            // Coins are deducted and written to UserData.TotalCoin at tap time, before the
            // animation plays.
            _totalCoin -= GACHA_CONDITION_COIN;
            _coinLabel.text = _totalCoin.ToString();
            UserData.TotalCoin = _totalCoin;
            // BALL_SHAKE_TIME (0.03) also serves as the offset distance for the result panel shake
            // below.
            var delay = BALL_SHAKE_TIME;
            // The ball is chosen and committed before the sequence is built, so _isShowNew is
            // already set when the NEW callback runs.
            changeBallSpriteFrame(RandomBall());
            _isStartAnimation = true;
            var bodyAnim = _bodySprite.GetComponent<UISpriteAnimation>();
            var sqn = DOTween.Sequence();
            sqn.AppendCallback(() => {
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_GachaTurn");
            });
            // Turns the handle to -90 degrees on z over 1 second.
            sqn.Append(_handleSprite.transform.DORotate(new Vector3(0, 0, -90), 1));
            sqn.AppendCallback(() => {
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_GachaRoll");
                bodyAnim.enabled = true;
                bodyAnim.Play();
            });
            // Each target x is computed from the body's position when the sequence is built, so
            // the steps alternate around the start by ±0.001 or ±0.002 instead of adding up. The
            // 15 steps of 0.1 s take about 1.5 s.
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x + 0.001f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x - 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x + 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x - 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x + 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x - 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x + 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x - 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x + 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x - 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x + 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x - 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x + 0.002f, BALL_SHAKE_LAST_TIME));
            sqn.Append(_bodySprite.transform.DOMoveX(_bodySprite.transform.position.x - 0.002f, BALL_SHAKE_LAST_TIME));
            // The last step moves the body to world x 0, not to the x it started from.
            sqn.Append(_bodySprite.transform.DOMoveX(0, BALL_SHAKE_LAST_TIME));
            sqn.AppendCallback(() => {
                bodyAnim.Pause();
                bodyAnim.enabled = false;
            });
            sqn.AppendInterval(.3f);
            // Drops the main ball to the black sprite's y with a bounce ease; x and z stay as they
            // were at build time.
            sqn.Append(_mainBallSprite.transform.DOMove(new Vector3(_mainBallSprite.transform.position.x, _blackSprite.transform.position.y, _mainBallSprite.transform.position.z), BALL_OPEN_TIME).SetEase(Ease.OutBounce));
            sqn.AppendInterval(0.8f);
            sqn.AppendCallback(() => {
                _mainBallSprite.enabled = false;
            });
            // Grows the popup to full scale; closeResult scales it back to 0.
            sqn.Append(_resultPopUp.transform.DOScale(1, RESULT_SCALE_TIME));
            sqn.AppendInterval(1);
            // The result panel shakes by offsets of 0.03 around its build-time position, and the
            // last step moves it to the world origin.
            sqn.Append(_resultPanel.transform.DOMove(new Vector3(_resultPanel.transform.position.x - delay, _resultPanel.transform.position.y + delay, _resultPanel.transform.position.z), BALL_SHAKE_TIME));
            sqn.Append(_resultPanel.transform.DOMove(new Vector3(_resultPanel.transform.position.x + 2 * delay, _resultPanel.transform.position.y - 2 * delay, _resultPanel.transform.position.z), BALL_SHAKE_TIME));
            sqn.Append(_resultPanel.transform.DOMove(new Vector3(_resultPanel.transform.position.x - delay, _resultPanel.transform.position.y + delay, _resultPanel.transform.position.z), BALL_SHAKE_TIME));
            sqn.Append(_resultPanel.transform.DOMove(new Vector3(_resultPanel.transform.position.x + delay, _resultPanel.transform.position.y + delay, _resultPanel.transform.position.z), BALL_SHAKE_TIME));
            sqn.Append(_resultPanel.transform.DOMove(new Vector3(_resultPanel.transform.position.x - 2 * delay, _resultPanel.transform.position.y - 2 * delay, _resultPanel.transform.position.z), BALL_SHAKE_TIME));
            sqn.Append(_resultPanel.transform.DOMove(new Vector3(0, 0, 0), BALL_SHAKE_TIME));
            sqn.AppendInterval(0.55f);
            // These four tweens are started from a callback, so they run in parallel outside sqn.
            // The AppendInterval after them waits the same BALL_OPEN_TIME, so the halves finish
            // opening: ±45 degrees and 0.1 apart, moving down.
            sqn.AppendCallback(() => {
                //open sprite
                _ballSprite1.transform.DORotate(new Vector3(0, 0, 45), BALL_OPEN_TIME);
                _ballSprite1.transform.DOMove(new Vector3(_ballSprite1.transform.position.x - BALL_SHAKE_LAST_TIME, _ballSprite1.transform.position.y - BALL_SHAKE_LAST_TIME, _ballSprite1.transform.position.z), BALL_OPEN_TIME);
                _ballSprite2.transform.DORotate(new Vector3(0, 0, -45), BALL_OPEN_TIME);
                _ballSprite2.transform.DOMove(new Vector3(_ballSprite2.transform.position.x + BALL_SHAKE_LAST_TIME, _ballSprite2.transform.position.y - BALL_SHAKE_LAST_TIME, _ballSprite2.transform.position.z), BALL_OPEN_TIME);
            });
            sqn.AppendInterval(BALL_OPEN_TIME);

            sqn.AppendCallback(() => {
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Item");

                _gachaEffSprite.alpha = 255;
                // NEW shows only when the ball was locked before this draw.
                if (_isShowNew) {
                    _newTextSprite.alpha = 255;
                }
            });
            sqn.AppendInterval(BALL_OPEN_TIME);
            sqn.AppendCallback(() => {
                // The close button fades in through its TweenAlpha component; closeResult rewinds
                // and disables it for the next draw.
                _resultCloseButton.GetComponent<TweenAlpha>().enabled = true;
                _resultCloseButton.GetComponent<TweenAlpha>().PlayForward();
            });
        }

    }

    /// <summary>
    /// Shrinks the popup, then restores the main ball, the effects, the rotations and the saved
    /// positions, and clears _isStartAnimation so the next draw is allowed. The rotations are set
    /// in world space to zero.
    /// </summary>
    public void closeResult() {
        var sqn = DOTween.Sequence();
        sqn.Append(_resultPopUp.transform.DOScale(0, RESULT_SCALE_TIME));
        sqn.AppendCallback(() => {
            _mainBallSprite.transform.localPosition = _mainBallPos;
            _mainBallSprite.enabled = true;
            _gachaEffSprite.alpha = 0;
            _newTextSprite.alpha = 0;
            _isStartAnimation = false;
            _resultCloseButton.GetComponent<TweenAlpha>().ResetToBeginning();
            _resultCloseButton.GetComponent<TweenAlpha>().enabled = false;
            _resultCloseButton.alpha = 0;
            _ballSprite1.transform.rotation = Quaternion.Euler(0, 0, 0);
            _ballSprite2.transform.rotation = Quaternion.Euler(0, 0, 0);
            _handleSprite.transform.rotation = Quaternion.Euler(0, 0, 0);
            _ballGachaSprite.transform.rotation = Quaternion.Euler(0, 0, 0);
            _ballGachaSprite.transform.localPosition = _ballGachaPos;
            _ballSprite1.transform.localPosition = _ballSprite1Pos;
            _ballSprite2.transform.localPosition = _ballSprite2Pos;

            // The prompt resumes only if the remaining coins cover another draw; for example, 20
            // coins leave 5 after a draw, so the prompt stays hidden.
            if (_totalCoin >= GACHA_CONDITION_COIN) {
                _tapSprite.alpha = 255;
                tapSQN.Play();
            }
            else {
                _tapSprite.alpha = 0;
            }
        });
    }
}
