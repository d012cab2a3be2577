/*
 * Shows a marker where an upward drag began and animates it in or out by scaling it. Update reads
 * DragHandler each frame. While a drag is longer than dragSensibility and heading up, the marker
 * is shown, and otherwise it is hidden. Show and Hide run only when the state changes, and each
 * one stops any running animation before starting its own, so a grow and a shrink never run at
 * once. When no drag is active, the marker snaps straight to zero scale and can be placed again on
 * the next drag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchPoint : MonoBehaviour {
    public static TouchPoint instance;

    Vector2 originalScale;
    Vector3 originalPosition;
    float spawnVelocity = 10f;
    bool isShowing;
    bool canSetNewTouchPoint;

    public float dragSensibility = 0.1f;

	// Use this for initialization
	void Awake () {
        instance = this;
        canSetNewTouchPoint = true;

        originalPosition = transform.position;
        originalScale = transform.localScale;

        // Starts invisible. The scale saved just above is the size that ShowAnimation grows back
        // to.
        transform.localScale = Vector2.zero;
	}
	
    void Start()
    {
        
    }

	// Update is called once per frame
	void Update () {
		if (DragHandler.instance.isDragging)
        {
            float touchPointDistance = DragHandler.instance.DistanceBetweenStartTouchPointAndCurrentTouchPoint();
            bool draggingUp = DragHandler.instance.isDraggingUp();

            // Both tests must pass. A long drag pointing down, or a short one pointing up, hides
            // the marker.
            if(touchPointDistance > dragSensibility && draggingUp)
            {
                if(!isShowing)
                {
                    Show();
                }
            }else{
                if(isShowing)
                {
                    Hide();
                }
            }

        }else{
            isShowing = false;
            canSetNewTouchPoint = true;
            transform.localScale = Vector3.zero;
        }

	}

    public void Show()
    {
        StopAllCoroutines();
        isShowing = true;
        // The marker is placed only the first time it shows during a drag, so it stays at the drag
        // start when it is hidden and shown again.
        if (canSetNewTouchPoint)
        {
            Vector3 newTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeps the original depth, because ScreenToWorldPoint returns the camera's z.
            newTouchPosition.z = originalPosition.z;
            transform.position = newTouchPosition;
        }

        canSetNewTouchPoint = false;

        StartCoroutine(ShowAnimation());
    }

    public void Hide()
    {
        isShowing = false;
        StopAllCoroutines();
        StartCoroutine(HideAnimation());
    }

    IEnumerator ShowAnimation()
    {
        // MoveTowards moves at most 10 units per second along the scale vector. Growing from zero
        // to a scale of (1,1) covers about 1.41 units and takes about 0.14 s. Because the scale is
        // set from a Vector2, its z becomes 0.
        while((Vector2)transform.localScale != originalScale){
            
            transform.localScale = Vector2.MoveTowards(transform.localScale, originalScale, spawnVelocity * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }
           
        yield return null;
    }

    IEnumerator HideAnimation()
    {
        while((Vector2)transform.localScale != Vector2.zero){

            transform.localScale = Vector2.MoveTowards(transform.localScale, Vector2.zero, spawnVelocity * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }
}
