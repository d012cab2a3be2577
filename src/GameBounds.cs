/*
 * Measures the play area from the BoxCollider2D world bounds of the wall objects, giving their
 * inner edges rather than their centres.
 */
using UnityEngine;

public class GameBounds : MonoBehaviour {

    public static GameBounds instance;

	public GameObject bottomBound;
	public GameObject uppderBound;

	public GameObject rightBound;
	public GameObject leftBound;


	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public Vector2 topLeftCorner(){
		// Inner corner: the left wall's right edge and the upper wall's bottom edge.
		Vector2 topLeftCorner = new Vector2 (leftBound.transform.position.x + leftBoundSize ().size.x / 2, uppderBound.transform.position.y - upperBoundSize ().size.y / 2);
		return topLeftCorner;
	}

	public float GetWidth(){
		float leftBoundSizeX = leftBoundSize ().size.x;
		float rightBoundSizeX = rightBoundSize ().size.x;
		// A left wall at x=-3 and a right wall at x=3, each 1 wide, give inner edges at -2.5 and
		// 2.5 and a width of 5.
		float width = Mathf.Abs (leftBound.transform.position.x + leftBoundSizeX / 2 - (rightBound.transform.position.x - rightBoundSizeX / 2));

		return width;
	}

	public Bounds leftBoundSize(){
		return leftBound.GetComponent<BoxCollider2D> ().bounds;
	}

	public Bounds rightBoundSize(){
		return rightBound.GetComponent<BoxCollider2D> ().bounds;
	}

	public Bounds upperBoundSize(){
		return uppderBound.GetComponent<BoxCollider2D>().bounds;
	}
}
