/*
 * Keeps the character at its starting height and depth while it follows the pointer's x each
 * frame, and shows or hides the MainBall object on request.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    
    public Vector3 originalPosition;

    public static Character instance;


    void Awake () {
        instance = this;
        // Captured in Awake, so later frames keep only the initial y and z.
        originalPosition = transform.position;
    }

	void Start () {

    }
	void Update () {
        Vector3 pos = originalPosition;
        pos.x = Pointer.instance.transform.position.x;
        transform.position = pos;
    }
    

    public void HideBallSprite() {
        MainBall.instance.gameObject.SetActive(false);
    }

    public void ShowBallSprite() {
        MainBall.instance.gameObject.SetActive(true);
    }
}
