/*
 * Acts as a laser bonus that fires when a ball touches it. It damages every brick in its column
 * across all rows, plays its laser effect and sound, and marks itself for removal at the next row
 * move-down.
 */
using UnityEngine;

public class VerticalBonus : MonoBehaviour {

    RowObject rowObject;
    LaserEffect laserEffect;

	// Use this for initialization
	void Awake () {
        rowObject = GetComponent<RowObject>();
        laserEffect = GetComponent<LaserEffect>();	
	}

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The tag is checked on the parent of the collider, so this expects the collider to sit on
        // a child of the ball.
        if (coll.transform.parent.tag == "Ball")
        {
            DamageAllBricksInColumn();
            laserEffect.TriggerLaserEffect();
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            SoundsManager.instance.PlayLaserAudio();
        }
    }

    void DamageAllBricksInColumn()
    {
        foreach (Row row in RowsManager.instance.rows)
        {
            foreach (RowObject rowObject in row.rowObjects)
            {
                if (rowObject.objectType == RowObject.ObjectType.BRICK)
                {
                    // Uses exact float equality, so a brick counts as in the column only if it has
                    // the very same x as this bonus.
                    if (rowObject.transform.position.x == this.transform.position.x)
                    {
                        rowObject.brickComponent.TakeDamage();
                    }
                }
            }
        }
    }

}
