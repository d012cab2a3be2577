using UnityEngine;

/// <summary>
/// Scene singleton; the last instance to run Awake wins.
/// </summary>
public class ColorsManager : MonoBehaviour{

    public static ColorsManager instance;

	public Color brickColorOnMaxLife;
	public Color brickColorOnMinLife;

	void Awake(){
		instance = this; 
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
