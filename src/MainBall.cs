/*
 * Singleton holder for the main ball object: Start records the world y of its first grandchild
 * once, and Reset reactivates the object, returns that grandchild to the recorded height while
 * keeping its x and z, and re-enables its trail.
 */
using UnityEngine;

public class MainBall : MonoBehaviour
{
    public static MainBall instance;
    public bool killState = false;
    public bool robot = false;
    private Vector3 ballPosition = Vector3.zero;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (ballPosition == Vector3.zero)
        {
            ballPosition = gameObject.transform.GetChild(0).GetChild(0).position;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Reset()
    {
        gameObject.SetActive(true);
        Vector3 position = gameObject.transform.GetChild(0).GetChild(0).position;
        gameObject.transform.GetChild(0).GetChild(0).position = new Vector3(position.x, ballPosition.y, position.z);
        gameObject.transform.GetChild(0).GetChild(0).GetComponent<TrailRenderer>().enabled = true;
    }
}
