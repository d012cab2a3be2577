/*
 * Singleton parent for the live balls: it reports how many there are, destroys them all on Reset,
 * and clears BottomBound's first-return flag whenever none remain.
 */
using UnityEngine;

public class BallsContainer : MonoBehaviour {

    public static BallsContainer instance;

    void Awake () {	    
        instance = this;
    }

	void Start () {
		
	}
	
	void Update () {
		if(transform.childCount == 0) {
            BottomBound.instance.firstBallReturnedToPointer = false;
        }
	}

    public int childCount() {
        return transform.childCount;
    }

    public void Reset() {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and each index reaches a different child.
        for(int i = 0; i < transform.childCount; i++) {
            Debug.Log(transform.name);
            Debug.Log(transform.GetChild(i).gameObject.name);
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
