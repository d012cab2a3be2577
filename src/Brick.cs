/*
 * Brick with hit points and a life label. A collision from a ball while MainBall.killState is set
 * costs one life, flashes the sprite from white to a color set by the remaining life, and updates
 * the label. At zero it spawns a hit particle and removes itself through RowObject. A life of 0 at
 * Start means the life is taken from ScoreHandler.GetScoreEx and painted in the full-life color.
 */
using UnityEngine;
using System.Collections;

public class Brick : MonoBehaviour {

    public SpriteRenderer spriteRenderer;
    public TextMesh lifeText;
    public int life;

    private RowObject rowObject;

    void Awake () {
    }

	void Start () {
        rowObject = GetComponent<RowObject>();

        if(life == 0) {
            life = ScoreHandler.instance.GetScoreEx();

            lifeText.color = ColorsManager.instance.brickColorOnMaxLife;
            spriteRenderer.color = ColorsManager.instance.brickColorOnMaxLife;
        }

        lifeText.text = life.ToString();
    }
	
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.transform.parent.tag == "Ball" && MainBall.instance.killState) {
            TakeDamage();

            SoundsManager.instance.PlayBrickHitAudio();
        }
    }

    public void TakeDamage() {
        life--;

        // Only an exact drop to zero starts destruction; hits that land before the deferred
        // destroy push life negative and do nothing else.
        if(life == 0)
            StartCoroutine(DestroyObject());
        else if (life > 0) {
            StartCoroutine(DamageColorEffect());
            UpdateLifeText();
            lifeText.color = getTargetColorBasedOnLife();
        }
    }

    Color getTargetColorBasedOnLife() {
        Color blockColor = ColorsManager.instance.brickColorOnMaxLife;
        Color minColor = ColorsManager.instance.brickColorOnMinLife;
        
        int score = ScoreHandler.instance.score;
        // The result is the blend weight toward the max-life color. With score 10: life 10 gives
        // 1.0 − 0.1 = 0.9, life 5 gives 0.4, and life 1 gives 0, which is the min-life color.
        float targetColorLerper = (float)life / score;
        targetColorLerper -= (1f / score);
        Color targetColor = Color.Lerp(minColor, blockColor, targetColorLerper);
        return targetColor;
    }

    IEnumerator DamageColorEffect() {
        Color targetColor = getTargetColorBasedOnLife();

        float lerper = 0;

        float colorTransitionVelocity = 0.1f;

        while(lerper < 1) {
            // Fades from white to the target over 0.1 s of game time, which is about 6 frames at
            // 60 fps.
            lerper += (Time.deltaTime / colorTransitionVelocity);
            spriteRenderer.color = Color.Lerp(Color.white, targetColor, lerper);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator DestroyObject() {
        // Removal waits past the end of the current frame and the next physics step before the
        // particle is spawned and the brick is removed.
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        InstantiateDestroyParticle();
        rowObject.DestroySelf();                     
    }

    void InstantiateDestroyParticle() {
        Instantiate(Resources.Load("hitParticle"), this.transform.position, Quaternion.identity);
    }

    void UpdateLifeText() {
        lifeText.text = life.ToString();
    }

    void setHalfBrickRotation() {
        int random = UnityEngine.Random.Range(0, 4);
        // Turns the brick by 0, 90, 180 or 270 degrees, then zeroes the label's world rotation so
        // the number stays upright.
        this.transform.Rotate(0f, 0f, random * 90);
        lifeText.transform.eulerAngles = Vector3.zero;
    }

    public void SetColorBasedOnLife() {
        lifeText.color = getTargetColorBasedOnLife();
        spriteRenderer.color = getTargetColorBasedOnLife();
    }
}
