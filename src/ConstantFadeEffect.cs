using UnityEngine;

/// <summary>
/// Has no behavior; attaching it changes nothing.
/// </summary>
public class ConstantFadeEffect : MonoBehaviour {


	void Start(){
	}

	// Update is called once per frame
	void Update () {

	}





}
