/*
 * Coin pickup: a ball passing through adds one special point, or two while DoubleCoin.coin2 is
 * set, then shows a popup, removes the coin through RowObject and plays a sound.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    private RowObject rowObject;
    private DoubleCoin doubleCoin;
    private GameObject doubleCoinObject;
    
	void Start () {
        rowObject = GetComponent<RowObject>();
        // Needs a scene object named exactly "DoubleCoin" that carries the DoubleCoin component.
        doubleCoinObject = GameObject.Find("DoubleCoin");
        doubleCoin  = doubleCoinObject.GetComponent<DoubleCoin>();
    }
	
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.transform.parent.tag == "Ball") {
            // coin2 does not change between the two checks, so only one branch runs per hit; both
            // spawn the same CoinPlus1 popup.
            if(doubleCoin.coin2 == false)
            {
                ScoreHandler.instance.increaseSpecialPoints(1);
                
                InstantiatePlusOneText();

                rowObject.DestroySelf();

                SoundsManager.instance.PlayCoinAudio();
            }
            if(doubleCoin.coin2 == true)
            {
                ScoreHandler.instance.increaseSpecialPoints(2);


                InstantiatePlusOneText();

                rowObject.DestroySelf();

                SoundsManager.instance.PlayCoinAudio();

            }
            
        }
    }

    void InstantiatePlusOneText() {
        Instantiate(Resources.Load("CoinPlus1"), this.transform.position, Quaternion.identity);
    }
}
