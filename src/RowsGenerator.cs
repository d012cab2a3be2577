/*
 * Builds rows of bricks and bonuses at the top of the play area and sizes them to fit its width.
 * Awake computes the brick scale and subscribes to BusinessManager's parameter events so remote
 * values can replace the spawn thresholds; OnDestroy unsubscribes. GenerateRow picks a type for
 * each slot and places prefabs at fixed slot positions.
 */
using UnityEngine;

public class RowsGenerator : MonoBehaviour
{

    public static RowsGenerator instance;
    /// <summary>
    /// The slot count feeds brickSideSize and slot placement, and RowsManager also compares the row
    /// count against it to detect game over.
    /// </summary>
    public int numberOfBrickPerRow = 6;
    public float spaceBetweenEachBrick = 0.05f;
    public Vector2 calculatedBrickScale;

    public enum RowObjectType
    {
        empty, brick, halfBrick, plusBonus, horizontalBouns, verticalBonus, bounceBonus, coinBonus
    }

    /// <summary>
    /// These are cumulative thresholds on a roll from 0 to 99, not separate percentages;
    /// GetObjectTypeToSpawn shows how they map to bands.
    /// </summary>
    private int coinBonusSpawnProbability = 2;
    private int horizontalBonusSpawnProbability = 6;
    private int bounceBonusSpawnProbability = 0;
    private int halfBrickSpawnProbability = 10;
    private int emptySpawnProbability = 17;
    private int brickSpawnProbability = 55;

    private void BusinessManager_KGetParamErrorEvent()
    {

    }
    
    /// <summary>
    /// Each key, when present and non-empty, replaces the default, and a value that is not an
    /// integer makes int.Parse throw.
    /// </summary>
    private void BusinessManager_KGetParamSuccessEvent()
    {
        // 数据
        bounceBonusSpawnProbability = string.IsNullOrEmpty(BusinessManager.GetParamOf("PropBounce")) ? bounceBonusSpawnProbability : int.Parse(BusinessManager.GetParamOf("PropBounce"));
        coinBonusSpawnProbability = string.IsNullOrEmpty(BusinessManager.GetParamOf("PropCoin")) ? coinBonusSpawnProbability : int.Parse(BusinessManager.GetParamOf("PropCoin"));
        horizontalBonusSpawnProbability = string.IsNullOrEmpty(BusinessManager.GetParamOf("PropHorizontal")) ? horizontalBonusSpawnProbability : int.Parse(BusinessManager.GetParamOf("PropHorizontal"));
        halfBrickSpawnProbability = string.IsNullOrEmpty(BusinessManager.GetParamOf("PropHalfBrick")) ? halfBrickSpawnProbability : int.Parse(BusinessManager.GetParamOf("PropHalfBrick"));
        emptySpawnProbability = string.IsNullOrEmpty(BusinessManager.GetParamOf("PropEmpty")) ? emptySpawnProbability : int.Parse(BusinessManager.GetParamOf("PropEmpty"));
        brickSpawnProbability = string.IsNullOrEmpty(BusinessManager.GetParamOf("PropBrick")) ? brickSpawnProbability : int.Parse(BusinessManager.GetParamOf("PropBrick"));
    }
    
    private int totalprob = 100;

    void Awake()
    {
        instance = this;
        // This is computed before any row is generated because GenerateRow and RowsManager.Decode
        // apply the scale to every spawned object.
        calculatedBrickScale = CalculateBrickScaleBasedOnNumberOfBricksPerRow();
        BusinessManager.kGetParamSuccessEvent += BusinessManager_KGetParamSuccessEvent;
        BusinessManager.kGetParamErrorEvent += BusinessManager_KGetParamErrorEvent;
    }

    void OnDestroy()
    {
        BusinessManager.kGetParamSuccessEvent -= BusinessManager_KGetParamSuccessEvent;
        BusinessManager.kGetParamErrorEvent -= BusinessManager_KGetParamErrorEvent;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Row GenerateRow()
    {
        GameObject rowGO = (GameObject)Instantiate(Resources.Load("Row"));
        Row row = rowGO.GetComponent<Row>();
        row.transform.SetParent(transform);
        Vector3 rowPosition = row.transform.position;
        rowPosition.y = GameBounds.instance.topLeftCorner().y - brickSideSize() / 2 - spaceBetweenEachBrick;
        row.transform.position = rowPosition;
        // Picks the slot that is forced to be a plus bonus. Random.Range with ints excludes the
        // max, giving 0 to 6, so with six slots a roll of 6 matches no slot and the row gets no
        // forced plus.
        int specialPos = Random.Range(0, 7);
        for (int i = 0; i < numberOfBrickPerRow; i++)
        {
            RowObjectType rowObjectType = GetObjectTypeToSpawn();
            GameObject instance = null;
            if (specialPos == i)
            {
                rowObjectType = RowObjectType.plusBonus;
            }
            if (rowObjectType == RowObjectType.brick)
            {
                instance = (GameObject)Resources.Load("Brick");
            }
            if (rowObjectType == RowObjectType.halfBrick)
            {
                instance = (GameObject)Resources.Load("HalfBrick");
            }
            if (rowObjectType == RowObjectType.plusBonus)
            {
                instance = (GameObject)Resources.Load("PlusBonus");
            }
            if (rowObjectType == RowObjectType.horizontalBouns)
            {
                instance = (GameObject)Resources.Load("HorizontalBonus");
            }
            if (rowObjectType == RowObjectType.verticalBonus)
            {
                instance = (GameObject)Resources.Load("VerticalBonus");
            }
            if (rowObjectType == RowObjectType.bounceBonus)
            {
                instance = (GameObject)Resources.Load("BounceBonus");
            }
            if (rowObjectType == RowObjectType.coinBonus)
            {
                instance = (GameObject)Resources.Load("Coin");
            }
            if (instance != null)
            {
                instance = Instantiate(instance);
                RowObject rowObject = instance.GetComponent<RowObject>();
                Vector2 newPos = new Vector2();
                rowObject.transform.localScale = calculatedBrickScale;
                // Slot i starts half a slot and one gap from the left edge and advances by a slot
                // plus a gap. For example, a left edge of -3 with side 0.9417 puts slot 0 at about
                // -2.479 and slot 1 at about -1.4875.
                newPos.x = GameBounds.instance.topLeftCorner().x + brickSideSize() / 2 + spaceBetweenEachBrick + (brickSideSize() + spaceBetweenEachBrick) * i;
                newPos.y = row.transform.position.y;
                rowObject.transform.position = newPos;
                row.rowObjects.Add(rowObject);
                rowObject.transform.SetParent(row.transform);
            }
        }
        return row;
    }

    public float brickSideSize()
    {
        int numberOfSpacesBetweenBricks = numberOfBrickPerRow + 1;
        // The width is split into numberOfBrickPerRow slots, separated and bordered by
        // numberOfBrickPerRow + 1 gaps. For example, width 6 with 6 slots and a gap of 0.05 gives
        // (6 - 0.35) / 6 ≈ 0.9417.
        return (GameBounds.instance.GetWidth() - (spaceBetweenEachBrick * (numberOfSpacesBetweenBricks))) / numberOfBrickPerRow;
    }

    private Vector2 CalculateBrickScaleBasedOnNumberOfBricksPerRow()
    {
        GameObject brickInstance = (GameObject)Resources.Load("Brick");
        brickInstance = Instantiate(brickInstance);
        // A temporary brick is spawned far off screen only to read its sprite's rendered width,
        // then destroyed.
        brickInstance.transform.position = new Vector3(10000, 10000, 10000);
        Brick brickComponent = brickInstance.GetComponent<Brick>();
        Vector2 scale = new Vector2();
        float brickSideSizeValue = brickSideSize();
        // Scales the prefab so the sprite's world width equals one slot. For example, prefab scale
        // 1, sprite width 1.2 and slot 0.9417 give about 0.785, and y copies x to keep bricks
        // square.
        scale.x = (brickComponent.transform.localScale.x * brickSideSizeValue) / brickComponent.spriteRenderer.bounds.size.x;
        scale.y = scale.x;
        Destroy(brickComponent.gameObject);
        return scale;
    }

    public RowObjectType GetObjectTypeToSpawn()
    {
        RowObjectType rowObjectType = RowObjectType.empty;
        // Later checks override earlier ones, so the last threshold the roll exceeds decides,
        // which relies on the thresholds rising in the order checked. With the defaults: 0 is
        // empty, 1-2 bounce, 3-6 coin, 7-10 horizontal or vertical, 11-17 half brick, 18-55 empty,
        // 56-99 brick.
        int randomValue = Random.Range(0, totalprob);

        if (randomValue > bounceBonusSpawnProbability)
        {
            rowObjectType = RowObjectType.bounceBonus;
        }
        if (randomValue > coinBonusSpawnProbability)
        {
            rowObjectType = RowObjectType.coinBonus;
        }
        if (randomValue > horizontalBonusSpawnProbability)
        {
            if (Random.Range(0, 2) == 0)
            {
                rowObjectType = RowObjectType.horizontalBouns;
            }
            else
            {
                rowObjectType = RowObjectType.verticalBonus;
            }
        }
        if (randomValue > halfBrickSpawnProbability)
        {
            rowObjectType = RowObjectType.halfBrick;
        }
        if (randomValue > emptySpawnProbability)
        {
            rowObjectType = RowObjectType.empty;
        }
        if (randomValue > brickSpawnProbability)
        {
            rowObjectType = RowObjectType.brick;
        }

        return rowObjectType;
    }

    public void SpawnBounceBonusAtCenterX(float y)
    {
        // Wraps the single bounce bonus in its own Row so it is tracked, saved and cleaned up like
        // other rows. The row keeps the prefab's position and rowIndex 0.
        GameObject rowGO = (GameObject)Instantiate(Resources.Load("Row"));
        Row row = rowGO.GetComponent<Row>();
        row.transform.SetParent(transform);
        GameObject instance = (GameObject)Resources.Load("BounceBonus");
        instance = Instantiate(instance);
        RowObject rowObject = instance.GetComponent<RowObject>();
        Vector2 newPos = new Vector2();
        rowObject.transform.localScale = calculatedBrickScale;
        newPos.x = 0;
        newPos.y = y;
        rowObject.transform.position = newPos;
        row.rowObjects.Add(rowObject);
        rowObject.transform.SetParent(row.transform);
        RowsManager.instance.rows.Add(row);
    }

    public bool HaveToSpawnBrick()
    {
        int randomValue = Random.Range(0, totalprob);
        // Uses the brick threshold directly, so with the default of 55, rolls 0 to 54 return true,
        // which is 55 of 100.
        if (randomValue < brickSpawnProbability)
        {
            return true;
        }
        return false;
    }
}
