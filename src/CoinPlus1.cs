/*
 * Shows a floating "+1" or "+ 2" coin label, chosen by the DoubleCoin component's coin2 flag,
 * which rises and fades until it destroys itself after destroyTime seconds.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CoinPlus1 : MonoBehaviour {

	public float destroyTime;

    private DoubleCoin doubleCoin;
    private GameObject doubleCoinObject;

    private float fadeVelocity=2f;
    private float moveUpVelocity = 0.5f;

    private TextMesh textMesh;

    private void Awake() {
        textMesh = GetComponent<TextMesh>();

        doubleCoinObject = GameObject.Find("DoubleCoin");
        doubleCoin = doubleCoinObject.GetComponent<DoubleCoin>();
    }

    // Use this for initialization
    void Start () {

        doubleCoinObject = GameObject.Find("DoubleCoin");
        doubleCoin = doubleCoinObject.GetComponent<DoubleCoin>();
        if (doubleCoin.coin2 == false)
        {
            textMesh.text = "+1";
        }
        else
        {
            textMesh.text = "+" + " 2";
        }
        
		// Parenting under the effects container lets its Reset clear any labels still alive.
		transform.SetParent(GraphicEffectsContainer.instance.transform);
		StartCoroutine (MoveUpAnimation ());
		StartCoroutine (FadeOutAnimation ());
		Destroy (gameObject, destroyTime);
	}

	IEnumerator MoveUpAnimation(){
		while (true) {
			Vector2 newPosition = transform.position;
			// At moveUpVelocity 0.5 the label climbs half a world unit per second at any frame
			// rate.
			newPosition.y += Time.deltaTime * moveUpVelocity;
			transform.position = newPosition;
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator FadeOutAnimation(){
		
		Color targetColor=textMesh.color;
		targetColor.a = 0;
		
		while (textMesh.color != targetColor) {
			// Each frame covers deltaTime × 2 of the remaining gap, about 3% at 60 fps, so the
			// fade slows near zero.
			textMesh.color = Color.Lerp (textMesh.color, targetColor, Time.deltaTime * fadeVelocity);
			yield return new WaitForEndOfFrame ();
		}
	}
}
