using UnityEngine;

public class GraphicEffectsContainer : MonoBehaviour {

    public static GraphicEffectsContainer instance;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Reset(){
		// Destroy is deferred to frame end, so child indices stay valid during the loop.
		for (int i = 0; i < transform.childCount; i++) {
			Destroy (transform.GetChild (i).gameObject);
		}
	}

}
