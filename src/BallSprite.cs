/*
 * Empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class BallSprite : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
