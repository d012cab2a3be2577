using UnityEngine;

public class ShadowColor : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        Debug.Log(this.gameObject.GetComponent<SpriteRenderer>().sprite.name);
        UnityEngine.Color32[] allmxpPix = gameObject.GetComponent<SpriteRenderer>().sprite.texture.GetPixels32();  
        for (int i = 0; i < allmxpPix.Length; i++)  
        {  
            allmxpPix[i] = new UnityEngine.Color32(255, 255, 255, 255);  
        }  
        // Every pixel of the sprite's whole source texture is overwritten with opaque white, not
        // just the sprite's own rectangle.
        gameObject.GetComponent<SpriteRenderer>().sprite.texture.SetPixels32(allmxpPix);   
        gameObject.GetComponent<SpriteRenderer>().sprite.texture.Apply();
    }
}
