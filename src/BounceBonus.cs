/*
 * Row pickup that a ball passes through. It marks its RowObject for removal at the next row
 * move-down, plays a bounce sound and sends the ball off in one of five random directions.
 */
using UnityEngine;
using System;

public class BounceBonus : MonoBehaviour {

    private RowObject rowObject;

	void Awake () {
        rowObject = GetComponent<RowObject>();
    }
	
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.transform.parent.tag == "Ball") {
            // The bonus stays active for the rest of this turn; it is only flagged here, not
            // destroyed.
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            Ball ball = coll.transform.parent.GetComponent<Ball>();
            SetRandomBallDirection(ball);
            SoundsManager.instance.PlayBounceAudio();
        }
    }

    void SetRandomBallDirection(Ball ball) {
        if(ball.rigidBody == null)
            return;
        // The integer Range excludes its maximum, so this picks one of 0 to 4.
        int random = UnityEngine.Random.Range(0, 5);
        // The old velocity is cleared first so the new force sets the direction on its own rather
        // than adding to the current motion.
        ball.rigidBody.velocity = Vector2.zero;

        if(random == 0) {
            ball.rigidBody.AddForce(Vector2.up * ball.velocity * ball.ballSpeed);
        }
        if(random == 1) {
            // The diagonals use velocity/1.5: (1,1) times v/1.5 has a magnitude of about 0.94v,
            // close to the straight-up push of v.
            ball.rigidBody.AddForce((Vector2.up + Vector2.right) * (ball.velocity / 1.5f) * ball.ballSpeed);
        }
        if(random == 2) {
            ball.rigidBody.AddForce((Vector2.up + Vector2.left) * (ball.velocity / 1.5f) * ball.ballSpeed);
        }
        if(random == 3) {
            // The sideways choices add a 0.1 downward tilt, so (−1,−0.1) has a magnitude of about
            // 1.005v and the ball drifts slightly down.
            ball.rigidBody.AddForce((Vector2.left + Vector2.down * 0.1f) * ball.velocity * ball.ballSpeed);
        }
        if(random == 4) {
            ball.rigidBody.AddForce((Vector2.right + Vector2.down * 0.1f) * ball.velocity * ball.ballSpeed);
        }
    }
}
