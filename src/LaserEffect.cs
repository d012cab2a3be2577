/*
 * Flashes a laser sprite: each trigger stops any running animation and restarts it, widening the
 * sprite from zero to the scale cached in Awake over about 0.07 seconds before hiding it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserEffect : MonoBehaviour
{

    public SpriteRenderer laserSprite;
    private Vector2 originalScale;
    private float enlargementTime = .07f;


    void Awake()
    {
        originalScale = laserSprite.gameObject.transform.localScale;
        laserSprite.enabled = false;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void TriggerLaserEffect()
    {
        StopAllCoroutines();
        StartCoroutine(LaserEffectAnimation());
    }

    public IEnumerator LaserEffectAnimation()
    {
        laserSprite.enabled = true;
        Vector2 scale = originalScale;
        scale.x = 0;
        laserSprite.transform.localScale = scale;
        float lerper = 0;
        while (lerper < 1)
        {
            // At 60 fps a frame adds about 0.0167 / 0.07 ≈ 0.24, so the growth takes about five
            // frames, and Lerp clamps the final overshoot past 1.
            lerper += Time.deltaTime / enlargementTime;
            laserSprite.transform.localScale = Vector2.Lerp(scale, originalScale, lerper);
            yield return new WaitForEndOfFrame();
        }
        laserSprite.enabled = false;
    }

}
