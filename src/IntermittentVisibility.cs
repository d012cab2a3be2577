using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//屏幕间歇性出现的图像
public class IntermittentVisibility : MonoBehaviour {
	CanvasRenderer canvasRenderer;
	float originalAlpha;

	public float visibleDuration;
	public float hiddenDuration;

	void Awake(){
		canvasRenderer = GetComponent<CanvasRenderer> ();
		// Read once, so the alpha restored after hiding is the starting value.
		originalAlpha = canvasRenderer.GetAlpha ();
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator StartEffect(){
		while (true) {
			yield return new WaitForSeconds (visibleDuration);
			canvasRenderer.SetAlpha (0);

			yield return new WaitForSeconds (hiddenDuration);
			canvasRenderer.SetAlpha (originalAlpha);
		}
	}

	void OnEnable(){
		// Disabling stops the coroutine; each enable shows the image again and restarts the cycle
		// from its visible wait.
		canvasRenderer.SetAlpha (originalAlpha);
		StartCoroutine (StartEffect ());
	}
}
