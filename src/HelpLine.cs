/*
 * Shows a help line during upward drags at half scale, fading it out as the score nears the
 * GameManager's hide threshold; with no drag it collapses to zero scale, and a drag in another
 * direction leaves scale and color unchanged.
 */
using UnityEngine;

public class HelpLine : MonoBehaviour
{
    public static HelpLine instance;
    public float pointerScaleRatio = 0.1f;

    private SpriteRenderer spriteRenderer;
    private Color helpLineBaseColor;
    private Color helpLineHiddenAlphaColor;
    private int myAlpha = 255;
    private void Awake()
    {
        instance = this;
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        helpLineBaseColor = spriteRenderer.color;
        helpLineHiddenAlphaColor = helpLineBaseColor;
        helpLineHiddenAlphaColor.a  = 0f;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private Color helpLineColor()
    {
        // Lerp clamps t to 0..1, so score 5 of threshold 10 gives half the base alpha, and any
        // score past the threshold stays fully hidden.
        float timeT = ((float)ScoreHandler.instance.score / GameManager.instance.hideHelpLineAfterXScore);
        return Color.Lerp(helpLineBaseColor, helpLineHiddenAlphaColor,timeT);
    }
    public void SetAlpha()
    {
        // Steps down 3 of 255 per call, reaching zero after 85 calls.
        myAlpha = myAlpha - 3;
        if (myAlpha <= 0)
        {
            myAlpha = 0;
        }
        spriteRenderer.color = new Color(helpLineBaseColor.r, helpLineBaseColor.g, helpLineBaseColor.b, myAlpha / 255f);
    }
    // Update is called once per frame
    void Update()
    {
        if (DragHandler.instance.isDragging)
        {
            bool isDraggingUp = DragHandler.instance.isDraggingUp();

            if (isDraggingUp)
            {
                transform.localScale = new Vector2(0.5f, 0.5f);
                spriteRenderer.color = helpLineColor();

            }
        }
        else
        {
           transform.localScale = Vector3.zero;
        }
    }
}
