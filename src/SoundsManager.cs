/*
 * Gives the rest of the game one shared place to play sound effects. Awake stores the singleton,
 * and each Play method passes its own AudioSource, set in the Inspector, to PlayAudioSource. That
 * method calls Play, which restarts a clip that is already playing instead of layering a second
 * copy over it.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {
    public static SoundsManager instance;

    public AudioSource bounceAudio, brickHitAudio, buttonAudio, coinAudio, gameOverAudio, laserAudio, plusOneAudio;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The argument must be assigned. A field left empty in the Inspector reaches this call as
    /// null.
    /// </summary>
    public void PlayAudioSource(AudioSource audioSource)
    {
        audioSource.Play();
    }

    public void PlayBounceAudio()
    {
        PlayAudioSource(bounceAudio);
    }

    public void PlayBrickHitAudio()
    {
        PlayAudioSource(brickHitAudio);
    }

    public void PlayButtonAudio()
    {
        PlayAudioSource(buttonAudio);
    }

    public void PlayCoinAudio()
    {
        PlayAudioSource(coinAudio);
    }

    public void PlayGameOverAudio()
    {
        PlayAudioSource(gameOverAudio);
    }

    public void PlayLaserAudio()
    {
        PlayAudioSource(laserAudio);
    }

    public void PlayPlusOneAudio()
    {
        PlayAudioSource(plusOneAudio);
    }

}
