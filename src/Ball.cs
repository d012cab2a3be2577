using System.Collections;
using UnityEngine;

/// <summary>
/// A ball of the volley; its collider sits on a child, the Rigidbody2D on this object.
/// </summary>
public class Ball : MonoBehaviour {

    public Rigidbody2D rigidBody;
    public float velocity;
    public float ballSpeed;
    public int boundOnlyHits;
    public bool collidedWithSomething;

    float moveToPointerVelocity = 10;

    void Awake() {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    public void Shoot(Quaternion direction) {
        rigidBody.AddForce(direction * Vector2.up * velocity * ballSpeed);
    }

    void OnCollisionEnter2D(Collision2D coll) {
        collidedWithSomething = true;
        GameObject other = coll.gameObject;
        if (other == GameBounds.instance.leftBound || other == GameBounds.instance.rightBound || other == GameBounds.instance.uppderBound) {
            boundOnlyHits++;
            // A ball bouncing only off the walls may never come back; a bouncer breaks the loop.
            if (boundOnlyHits >= StuckFixer.instance.maxOnlyBoundHits)
                StuckFixer.instance.CreateBouncerAtCenterScreen(transform.position.y);
        } else {
            boundOnlyHits = 0;
        }
    }

    public IEnumerator moveToPointer() {
        rigidBody.velocity = Vector2.zero;
        // The target is read each frame, as the pointer may still be moving to the first ball.
        Vector2 target;
        while ((Vector2)transform.position != (target = Pointer.instance.transform.position)) {
            transform.position = Vector2.MoveTowards(transform.position, target, moveToPointerVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        DestroyBall();
    }

    public void DestroyBall() {
        Destroy(gameObject);
    }
}
