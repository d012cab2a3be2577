/*
 * Fires a volley of balls from the pointer when the player releases the mouse during play. Update
 * checks each frame that the game is running, that the aim arrow is showing and that no balls from
 * an earlier volley remain in the container, then starts ShootBalls. ShootBalls clones the ball
 * `ammos` times at the pointer position, parents each clone to the container and shoots it, with a
 * short wait between clones. The singleton `instance` is set in Awake, and Reset puts the handler
 * back to one ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootHandler : MonoBehaviour
{
    public static ShootHandler instance;

    [HideInInspector]public int ammos = 1;
    [HideInInspector]public int ballsToShoot;
    public GameObject ballInstance;

    public bool isShooting;
    /// <summary>
    /// Seconds between clones. With ammos at 3 the loop waits three times, about 0.12 s, before the
    /// character's ball sprite is hidden.
    /// </summary>
    float shootRatio = 0.04f;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        ballsToShoot = ammos;
        // Overrides any Inspector value with the scene object named Ball, which each shot then
        // clones.
        ballInstance = GameObject.Find("Ball");
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.instance.gameState == GameManager.GameState.game)
        {
            // Once every ball has left the container, the main ball's kill state is switched off
            // again.
            if (BallsContainer.instance.childCount() == 0)
                MainBall.instance.killState = false;

            if (Input.GetMouseButtonUp(0) && Arrow.instance.isShowing && BallsContainer.instance.childCount() == 0)
            {
                StartCoroutine(ShootBalls());
            }
        }
    }

    IEnumerator ShootBalls()
    {
        GameManager.instance.StartSpeedUpTimer();

        MainBall.instance.killState = true;
        MainBall.instance.robot = true;
        if (!isShooting)
        {
            ballsToShoot = ammos;
            isShooting = true;
            // Read once, so every ball in the volley flies the same way even if the pointer turns
            // during the waits.
            Quaternion shootDirection = Pointer.instance.lastRotation;
            for (int i = 0; i < ammos; i++)
            {
                Vector2 pointerPosition = Pointer.instance.transform.position;

                GameObject ballGameObject = Instantiate(ballInstance, pointerPosition, Quaternion.identity);
                Ball ball = ballGameObject.GetComponent<Ball>();
                ball.transform.SetParent(BallsContainer.instance.transform);

                ball.Shoot(shootDirection);
                ballsToShoot--;
                yield return new WaitForSeconds(shootRatio);
            }
            Character.instance.HideBallSprite();
            isShooting = false;
        }
        
    }

    public void Reset()
    {
        // Stopping the coroutine partway through a volley skips the line that clears isShooting,
        // so it is cleared here.
        StopAllCoroutines();
        ammos = 1;
        isShooting = false;
    }
}
