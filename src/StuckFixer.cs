/*
 * Gets balls unstuck by spawning a bounce bonus in the middle of the screen at the given height,
 * then clearing every ball's bound-only hit count.
 */
using UnityEngine;

public class StuckFixer : MonoBehaviour {
    public static StuckFixer instance;
    /// <summary>
    /// Defaults to 15 and can be changed in the Inspector.
    /// </summary>
    public int maxOnlyBoundHits = 15;

	void Awake () {
        instance = this;
	}

    public void CreateBouncerAtCenterScreen(float y)
    {
        RowsGenerator.instance.SpawnBounceBonusAtCenterX(y);
        Ball[] balls = BallsContainer.instance.GetComponentsInChildren<Ball>();

        foreach(Ball ball in balls)
        {
            ball.boundOnlyHits = 0;
        }
    }
}
