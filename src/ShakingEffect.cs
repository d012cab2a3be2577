/*
 * Jitters a UI element around its anchored position at enable time, moving it to a random offset
 * within shakingPower every shakingVelocity seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakingEffect : MonoBehaviour {

	Vector3 originalPosition;
	public float shakingPower;
	public float shakingVelocity;
	public RectTransform rectTransform;

	void Awake(){
	}


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public IEnumerator StartEffect(){
		while (true) {
			// The sphere's z is dropped when it is assigned to the 2D anchored position.
			rectTransform.anchoredPosition = originalPosition + Random.insideUnitSphere * shakingPower;
			yield return new WaitForSeconds ( shakingVelocity);
		}
	}

	void OnEnable(){
		rectTransform = GetComponent<RectTransform> ();
		originalPosition = rectTransform.anchoredPosition;
		StartCoroutine (StartEffect ());
	}
}
