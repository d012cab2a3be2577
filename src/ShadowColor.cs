/*
 * Turns this object's sprite into a flat white shape when it starts, by overwriting every pixel of
 * its texture with opaque white and then uploading the change with Apply.
 */
using UnityEngine;

public class ShadowColor : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        Debug.Log(gameObject.GetComponent<SpriteRenderer>().sprite.name);
        // The pixels belong to the texture itself, so every sprite drawn from the same texture
        // turns white too.
        Color32[] pixels = gameObject.GetComponent<SpriteRenderer>().sprite.texture.GetPixels32();  
        for (int i = 0; i < pixels.Length; i++)  
        {  
            pixels[i] = new Color32(255, 255, 255, 255);  
        }  
        gameObject.GetComponent<SpriteRenderer>().sprite.texture.SetPixels32(pixels);   
        gameObject.GetComponent<SpriteRenderer>().sprite.texture.Apply();
    }
}
