/*
 * Tracks a single-pointer drag in screen pixels through mouse input, but only in the game state
 * with no balls in flight; other code reads the press and current points through its distance and
 * direction queries.
 */
using UnityEngine;

public class DragHandler : MonoBehaviour {

    public static DragHandler instance;

	public bool isDragging;

    public Vector2 startTouchPoint;
    public Vector3 startTouchPoint3;
    public Vector2 currentTouchPoint; 
    public Vector2 lastFrameTouchPoint;

   

    void Awake(){
		instance = this;
        // With multi-touch off, the mouse calls follow one finger.
        Input.multiTouchEnabled = false;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.instance.gameState == GameManager.GameState.game)
        {
            // Input is read only while the balls container is empty; otherwise the drag is
            // dropped.
            if (BallsContainer.instance.transform.childCount == 0)
            {
                HandleInput();
            }
            else
            {
                isDragging = false;
            }
           
        }



	}   


	void HandleInput(){
		
		if (Input.GetMouseButtonDown(0)) {
			isDragging = true;
            startTouchPoint =  Input.mousePosition;
            startTouchPoint3 = Input.mousePosition;
            currentTouchPoint = startTouchPoint;
			lastFrameTouchPoint = startTouchPoint;
            
		}

		if (Input.GetMouseButtonUp(0)) {
			isDragging = false;
            startTouchPoint =  Vector3.zero;

        }

		// Runs after the press and release checks, so a press and release in one frame leaves
		// every point at zero.
		if (isDragging) {
			lastFrameTouchPoint = currentTouchPoint;
            currentTouchPoint =  Input.mousePosition;
            
        }
		else{
            currentTouchPoint =  Vector3.zero;
			lastFrameTouchPoint = currentTouchPoint;
		}
	}

	/// <summary>
	/// Example: a press at (100,200) that is now at (100,120) gives 80 pixels, and isDraggingDown
	/// returns true.
	/// </summary>
	public float DistanceBetweenStartTouchPointAndCurrentTouchPoint(){
        //将鼠标位置看成向量测量模
        return Vector2.Distance(startTouchPoint, currentTouchPoint);
    }

	public float DistanceBetweenLastFrameAndNewFrameMousePositionOnXAxis(){
		return currentTouchPoint.x - lastFrameTouchPoint.x;
	}

    public bool isDraggingDown()
    {
        if (startTouchPoint.y > currentTouchPoint.y)
            return true;
        return false;
    }
    public bool isDraggingUp()
    {
        if (startTouchPoint.y < currentTouchPoint.y)
            return true;
        return false;
    }
}
