using UnityEngine;

public class ShopBallsContainer : MonoBehaviour {
    /// <summary>
    /// Each Awake overwrites instance, so with several in a scene the last to wake wins.
    /// </summary>
    public static ShopBallsContainer instance;
    public ShopItem[] BallItem;
    // Use this for initialization
    void Awake () {
        instance = this;
    }
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
