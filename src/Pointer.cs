/*
 * Aims the pointer while the player drags and slides it to a returning ball. Update rotates it
 * about z toward the drag vector from DragHandler's start point. MoveToBall, run as a coroutine,
 * moves it to the ball's x, then hands off to Character and BottomBound and destroys the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pointer : MonoBehaviour
{

    public static Pointer instance;
    public Quaternion lastRotation;
    private float rotationLimit = .45f;
    private float moveToPointerVelocity = 10;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (DragHandler.instance.isDragging)
        {
            Quaternion rotation = Quaternion.LookRotation(Input.mousePosition - DragHandler.instance.startTouchPoint3, new Vector3(0, 0, -1));
            Quaternion mouseRotation = new Quaternion(0,0,rotation.z, rotation.w);
            // A rotation whose z component reaches the limit is ignored, so the pointer keeps its
            // previous angle, and lastRotation records that kept angle.
            if (Mathf.Abs(mouseRotation.z) < rotationLimit)
            {
                transform.rotation = mouseRotation;
            }
            lastRotation = transform.rotation;
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }
    }

    public IEnumerator MoveToBall(Ball ball)
    {
        while (transform.position.x != ball.rigidBody.transform.position.x)
        {
            Vector2 targetPosition = transform.position;
            targetPosition.x = ball.rigidBody.transform.position.x;
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveToPointerVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        Character.instance.ShowBallSprite();
        BottomBound.instance.firstBallReturnedToPointer = true;
        ball.DestroyBall();
    }
}
