/*
 * Adds this object to the pulsing list held by the main camera.
 */
using UnityEngine;

public class UpdateSizeObj : MonoBehaviour {
    private void Start()
    {
        Camera.main.GetComponent<UpdateSize>().list.Add(this.gameObject);
    }
}
