/*
 * Handles the ball entering this trigger: it plays a hoop sound, ignores a ball lower than this
 * object, then briefly tilts either the board or the goal object with DOTween. The object named
 * CheckTotal tilts only the board, and only when the ball's speed is 25 or more. Any other object
 * tilts the board when the ball is that fast and the goal object otherwise. IsLeft picks the tilt
 * direction.
 */
using DG.Tweening;
using UnityEngine;

public class AnimationGoal :MonoBehaviour {
    public GameObject _goalObject, _boardObject;
    public bool IsLeft;
    private void Start() {

    }

    private void Update() {

    }

    void OnTriggerEnter2D( Collider2D other ) {
        if (other.attachedRigidbody == null) {
            return;
        }
        if (other.attachedRigidbody.tag != "MainBall") {
            return;
        }
        // The sound plays before the height check, so a ball entering from below is still heard.
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_BounceHoop");
        //記録したボールとリングのY座標を比較し上にある場合は処理を飛ばす
        if (other.attachedRigidbody.gameObject.transform.position.y < gameObject.transform.position.y) {
            // Returns when the ball's y is below this object's y, so only a ball at or above this
            // object's height goes on to the tilt.
            return;
        }

        //ゴールが激しく波打って、中央の板も波打つ条件
        //消されないように名前で判定
        if (gameObject.name.CompareTo("CheckTotal") == 0) {
            // Speed is the length of the velocity vector; for example, (15, 20) gives 25 and meets
            // the threshold.
            float velocity = Vector2.Distance(BallBehaviour.Instance.GetVelocity(), Vector2.zero);
            if (velocity >= 25f) {
                // DORotate sets an absolute angle: z goes to -3 when IsLeft and +3 otherwise over
                // 0.1 s, then back to zero over 0.1 s.
                _boardObject.transform.DORotate(new Vector3(0,0,3 * (IsLeft ? -1 : 1)), 0.1f).OnComplete(()=>{
                    _boardObject.transform.DORotate(new Vector3(),0.1f);
                });
            }
            // This return is unconditional, so CheckTotal never tilts the goal object, even at low
            // speed.
            return;
        }

        //どちらが波打つ
        GameObject objectTarget = null;
        //激しく移動した場合は最低限のMaxのゴール板のみ反応
        float speed = Vector2.Distance(BallBehaviour.Instance.GetVelocity(), Vector2.zero);
        if (speed >= 25) {
            objectTarget = _boardObject;
        }
        else {
            objectTarget = _goalObject;
        }

        //板を３度振動する
        objectTarget.transform.DORotate(new Vector3(0, 0, 3 * (IsLeft ? -1 : 1)), 0.1f).OnComplete(() => {
            objectTarget.transform.DORotate(new Vector3(), 0.1f);
        });
    }
}
