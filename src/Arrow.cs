using UnityEngine;

/// <summary>
/// The aim arrow: shown while the player drags upward past TouchPoint's dragSensibility.
/// </summary>
public class Arrow : MonoBehaviour {

    public static Arrow instance;
    public bool isShowing;
    public SpriteRenderer spriteRenderer;

    void Awake() {
        instance = this;
    }

    void Update() {
        // The release frame keeps the last state, so ShootHandler sees it whatever the order.
        if (!Input.GetMouseButtonUp(0)) {
            DragHandler drag = DragHandler.instance;
            isShowing = drag.isDragging && drag.DistanceBetweenStartTouchPointAndCurrentTouchPoint() > TouchPoint.instance.dragSensibility && drag.isDraggingUp();
        }
        spriteRenderer.enabled = isShowing;
    }
}
