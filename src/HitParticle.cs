using UnityEngine;

public class HitParticle : MonoBehaviour
{
    public float time;
    public AudioSource audioSource;
    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        // Moves under the shared effects container, then removes itself after time seconds.
        transform.SetParent(GraphicEffectsContainer.instance.transform);
        transform.Rotate(new Vector3(1, 0, 0), 90f);
        Destroy(gameObject, time);
    }
}
