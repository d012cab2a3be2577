/*
 * A trigger at the bottom limit: a brick reaching it ends the game, and any other row object is
 * removed; ball colliders are ignored.
 */
using UnityEngine;

public class GameOverBound : MonoBehaviour {

	void Start(){
		
	}

	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            return;
        }

        if (coll.transform.tag == "Brick")
		{
			GameManager.instance.GameOver ();
		}
		else
		{
			RowObject rowObject = coll.GetComponent<RowObject>();
			if(rowObject != null)
			{
				rowObject.DestroySelf();
			}
		}
	}
}
