/*
 * Trigger strip at the bottom of the play area that decides what a landing ball does. While
 * shooting, or once the first ball has come back, each landing ball runs its moveToPointer
 * coroutine. Otherwise the ball is stopped, and if it has hit something the pointer moves to it
 * and the shared flag is set. BallsContainer clears that flag when no balls remain.
 */
using UnityEngine;

public class BottomBound : MonoBehaviour {

    public bool firstBallReturnedToPointer = false;

    public static BottomBound instance;

    public SpriteRenderer spriteRenderer;
    public Bounds boundSize;

    void Awake () {
        instance = this;
    }

	void Start () {
        // Caches the world-space bounds of this object's BoxCollider2D once, at Start.
        boundSize = BoundSize();
    }

	void Update () {

    }

    void OnTriggerEnter2D(Collider2D coll) {
        // The entering collider must have a parent transform that carries the Ball tag and the
        // Ball component.
        if(coll.transform.parent.tag == "Ball" && (firstBallReturnedToPointer || ShootHandler.instance.isShooting)) {
            Ball ball = coll.transform.parent.GetComponent<Ball>();
            ball.StartCoroutine(ball.moveToPointer());
            return;
        } 
        if(coll.transform.parent.tag == "Ball" && !firstBallReturnedToPointer && !ShootHandler.instance.isShooting) {
            Ball ball = coll.transform.parent.GetComponent<Ball>();
            // The ball is halted even when it has not hit anything; only a ball with
            // collidedWithSomething set moves the pointer and sets the flag.
            if(ball.rigidBody != null)
                ball.rigidBody.velocity = Vector2.zero;
            if(ball.collidedWithSomething) {
                Pointer.instance.StartCoroutine(Pointer.instance.MoveToBall(ball));
                firstBallReturnedToPointer = true;
            }
            return;
        }
    }

    Bounds BoundSize() {
        Bounds bounds = this.gameObject.GetComponent<BoxCollider2D>().bounds;
        return bounds;
    }
}
