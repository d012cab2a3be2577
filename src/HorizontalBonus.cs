/*
 * When a collider whose parent is tagged Ball enters its trigger, damages every brick in the
 * enclosing Row, plays the laser effect and sound, and marks its own row object for removal at the
 * next row move-down.
 */
using UnityEngine;

public class HorizontalBonus : MonoBehaviour
{
    private RowObject rowObject;
    private LaserEffect laserEffect;
    private void Awake()
    {
        rowObject = GetComponent<RowObject>();
        laserEffect = GetComponent<LaserEffect>();
    }
    // Start is called before the first frame update
    void Start()
    {   
    }
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // The tag is read from the collider's parent, not from the collider itself.
        if(coll.transform.parent.tag == "Ball")
        {
            DamageAllBricksInRow();
            laserEffect.TriggerLaserEffect();
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            SoundsManager.instance.PlayLaserAudio();
        }
    }
    private void DamageAllBricksInRow()
    {
        Row row = GetComponentInParent<Row>();
        foreach (RowObject rowObject in row.rowObjects)
        {
            if(rowObject.objectType == RowObject.ObjectType.BRICK)
            {
                rowObject.brickComponent.TakeDamage();
            }
        }
    }
}
