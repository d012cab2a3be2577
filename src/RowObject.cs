/*
 * Tags a spawned grid item with its kind and the row it belongs to. Awake records which behaviour
 * component is present, Start finds the parent Row, and DestroySelf removes the item from that
 * row's list, letting the row detect when it is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class RowObject : MonoBehaviour
{

    /// <summary>
    /// The row manager writes these integer values into save data, so reordering the members
    /// changes how saved games load.
    /// </summary>
    public enum ObjectType { BRICK, PLUS, COIN, HORIZONTALBONUS, VERTICALBONUS, BOUNCEBONUS, NONE };
    public Row parentRow;
    public Brick brickComponent;
    public PlusBonus plusComponent;
    public Coin coinComponent;
    public HorizontalBonus horizontalBonusComponent;
    public VerticalBonus verticalBonusComponent;
    public BounceBonus bounceBonusComponent;
    public ObjectType objectType;
    public bool hasToBeDestroyedAtNextRowMoveDown;

    void Awake()
    {
        objectType = ObjectType.NONE;
        GetComponentType();
    }

    // Use this for initialization
    void Start()
    {
        SetParentRow();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SetParentRow()
    {
        parentRow = GetComponentInParent<Row>();
    }

    public void DestroySelf()
    {
        parentRow.rowObjects.Remove(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// Each check overrides the previous one, so if several components are present the last one
    /// found wins, in the order Brick, PlusBonus, Coin, HorizontalBonus, VerticalBonus,
    /// BounceBonus. With none of them present the type stays NONE.
    /// </summary>
    private void GetComponentType()
    {
        brickComponent = GetComponent<Brick>();
        if (brickComponent != null)
        {
            objectType = ObjectType.BRICK;
        }

        plusComponent = GetComponent<PlusBonus>();
        if (plusComponent != null)
        {
            objectType = ObjectType.PLUS;
        }

        coinComponent = GetComponent<Coin>();
        if (coinComponent != null)
        {
            objectType = ObjectType.COIN;
        }

        horizontalBonusComponent = GetComponent<HorizontalBonus>();
        if (horizontalBonusComponent != null)
        {
            objectType = ObjectType.HORIZONTALBONUS;
        }

        verticalBonusComponent = GetComponent<VerticalBonus>();
        if (verticalBonusComponent != null)
        {
            objectType = ObjectType.VERTICALBONUS;
        }

        bounceBonusComponent = GetComponent<BounceBonus>();
        if (bounceBonusComponent != null)
        {
            objectType = ObjectType.BOUNCEBONUS;
        }
    }
}
