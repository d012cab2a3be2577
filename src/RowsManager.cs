/*
 * Owns the list of live rows in creation order and drives the turn cycle. Whenever the game is
 * running and no balls are out, it adds a generated row, slides every row down one slot, scores,
 * recolours bricks and saves. Encode and Decode turn the rows into and out of LitJson data,
 * rebuilding row height from each row's index. isGameOver, DestroyFirstRow and Reset remove rows
 * from the oldest end or entirely.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class RowsManager : MonoBehaviour
{

    public static RowsManager instance;
    /// <summary>
    /// Rows are appended, so index 0 is the oldest and lowest row and the last entry is the newest;
    /// Row.DestroyThisRow removes entries itself.
    /// </summary>
    public List<Row> rows;
    public int rowCount;
    private bool isScrollingRows;
    /// <summary>
    /// Decode sets this so the next spawn pass skips generating a row on top of the state it just
    /// restored.
    /// </summary>
    private bool isRowsDecoded;
    public float moveDownVelocity = 1.5f;

    void Awake()
    {
        instance = this;
        rows = new List<Row>();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CheckIfHaveToSpawnNewRow());
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void CreateNewRow()
    {
        rowCount++;
        Row newRow = RowsGenerator.instance.GenerateRow();
        rows.Add(newRow);
    }

    /// <summary>
    /// Writes under rows an array of {index, objs}, where each object holds its world x, its type
    /// as an integer and, for bricks, life and half. Row y is not stored because Decode recomputes
    /// it from index.
    /// </summary>
    public void Encode(JsonData jsonData)
    {
        JsonData rowArrayObject_Json = new JsonData();
        rowArrayObject_Json.SetJsonType(JsonType.Array);
        foreach (Row row in rows)
        {
            JsonData row_Json = new JsonData();
            row_Json.SetJsonType(JsonType.Object);
            row_Json["index"] = row.rowIndex;

            JsonData rowObjectsArrayObj_Json = new JsonData();
            rowObjectsArrayObj_Json.SetJsonType(JsonType.Array);
            foreach (RowObject rowObject in row.rowObjects)
            {
                JsonData rowObject_Json = new JsonData();
                rowObject_Json.SetJsonType(JsonType.Object);
                rowObject_Json["x"] = rowObject.transform.position.x;
                rowObject_Json["object_type"] = (int)rowObject.objectType;
                if (rowObject.objectType == RowObject.ObjectType.BRICK)
                {
                    rowObject_Json["life"] = rowObject.brickComponent.life;
                    // A brick without a BoxCollider2D is recorded as half, and Decode uses that
                    // flag to pick the HalfBrick prefab.
                    if (rowObject.GetComponent<BoxCollider2D>())
                    {
                        rowObject_Json["half"] = false;
                    }
                    else
                    {
                        rowObject_Json["half"] = true;
                    }
                }
                rowObjectsArrayObj_Json.Add(rowObject_Json);
            }

            row_Json["objs"] = rowObjectsArrayObj_Json;
            rowArrayObject_Json.Add(row_Json);
        }

        jsonData["rows"] = rowArrayObject_Json;
    }

    public void Decode(JsonData jsonData)
    {
        JsonData rowArrayObjectJD = jsonData["rows"];
        for (int rowIndex = 0; rowIndex < rowArrayObjectJD.Count; rowIndex++)
        {
            GameObject rowGO = (GameObject)Instantiate(Resources.Load("Row"));
            Row row = rowGO.GetComponent<Row>();
            row.transform.SetParent(transform);

            JsonData rowJD = rowArrayObjectJD[rowIndex];

            row.rowIndex = (int)rowJD["index"];

            /// Calculate row position
            Vector3 rowPosition = row.transform.position;
            // Uses the same pitch as Row.MoveDown: the top slot position minus one slot plus gap
            // per index. For example, top 5, side 0.9417, gap 0.05 and index 2 give 5 - 0.4708 -
            // 0.05 - 1.9833 ≈ 2.496.
            rowPosition.y = GameBounds.instance.topLeftCorner().y - RowsGenerator.instance.brickSideSize() / 2 - RowsGenerator.instance.spaceBetweenEachBrick - (RowsGenerator.instance.brickSideSize() + RowsGenerator.instance.spaceBetweenEachBrick) * row.rowIndex;
            row.transform.position = rowPosition;

            JsonData rowObjectArrayObjectJD = rowJD["objs"];
            for (int objectIndex = 0; objectIndex < rowObjectArrayObjectJD.Count; objectIndex++)
            {
                GameObject instance = null;
                JsonData rowObjectJD = rowObjectArrayObjectJD[objectIndex];
                RowObject.ObjectType tempObjectType = (RowObject.ObjectType)((int)rowObjectJD["object_type"]);
                if (tempObjectType == RowObject.ObjectType.BRICK)
                {
                    if ((bool)rowObjectJD["half"])
                    {
                        instance = Instantiate((GameObject)Resources.Load("HalfBrick"));
                    }
                    else
                    {
                        instance = Instantiate((GameObject)Resources.Load("Brick"));
                    }
                    instance.GetComponent<Brick>().life = (int)rowObjectJD["life"];
                }
                else if (tempObjectType == RowObject.ObjectType.PLUS)
                {
                    instance = Instantiate((GameObject)Resources.Load("PlusBonus"));
                }
                else if (tempObjectType == RowObject.ObjectType.HORIZONTALBONUS)
                {
                    instance = Instantiate((GameObject)Resources.Load("HorizontalBonus"));
                }
                else if (tempObjectType == RowObject.ObjectType.VERTICALBONUS)
                {
                    instance = Instantiate((GameObject)Resources.Load("VerticalBonus"));
                }
                else if (tempObjectType == RowObject.ObjectType.BOUNCEBONUS)
                {
                    instance = Instantiate((GameObject)Resources.Load("BounceBonus"));
                }
                else if (tempObjectType == RowObject.ObjectType.COIN)
                {
                    instance = Instantiate((GameObject)Resources.Load("Coin"));
                }
                if (instance != null)
                {
                    RowObject rowObject = instance.GetComponent<RowObject>();
                    Vector2 newPos = new Vector2();
                    rowObject.transform.localScale = RowsGenerator.instance.calculatedBrickScale;
                    // LitJson stores the float as a double, so it is read back as a double;
                    // a direct float cast would go through long and throw.
                    newPos.x = (float)(double)rowObjectJD["x"];
                    newPos.y = row.transform.position.y;
                    rowObject.transform.position = newPos;
                    row.rowObjects.Add(rowObject);
                    rowObject.transform.SetParent(row.transform);
                }
            }

            rows.Add(row);
        }

        RefreshBrickColors();
        isRowsDecoded = true;
    }

    private IEnumerator CheckIfHaveToSpawnNewRow()
    {
        while (true)
        {
            // Each pass waits for the game state and then for the ball container to empty, so the
            // first pass runs as soon as play starts with no balls out.
            while (GameManager.instance.gameState != GameManager.GameState.game)
            {
                yield return new WaitForEndOfFrame();
            }
            while (BallsContainer.instance.childCount() > 0)
            {
                yield return new WaitForEndOfFrame();
            }
            if (!isRowsDecoded)
            {
                GameManager.instance.StopSpeedUpTimer();
                GameManager.instance.SpeedDown();
                CreateNewRow();
                StartCoroutine(TranslateRowsDown());
                ScoreHandler.instance.increaseScore(1);
                RefreshBrickColors();
                // Saving waits one frame while rows are still moving, but MoveDown raises rowIndex
                // before it moves and Encode stores indices rather than positions, so the save
                // already reflects the step.
                yield return new WaitForEndOfFrame();
                GameManager.instance.SaveGame();
            }
            else
            {
                isRowsDecoded = false;
            }
            // Waiting for balls to reappear means one row is added per shot rather than every
            // frame while the container is empty.
            while (BallsContainer.instance.childCount() == 0)
            {
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator TranslateRowsDown()
    {
        isScrollingRows = true;
        foreach (Row row in rows)
        {
            // MoveDown is started on this component, so its coroutines belong to RowsManager and
            // Reset's StopAllCoroutines halts them too.
            StartCoroutine(row.MoveDown());
        }
        // Completion is judged from the newest row only; every row moves the same distance, so at
        // equal speeds they finish together.
        while (rows[rows.Count - 1].isScrollingDown)
        {
            yield return new WaitForEndOfFrame();
        }
        isScrollingRows = false;
        yield return null;
    }

    public bool isGameOver()
    {
        // Expects at least one row. Once there are more rows than slots per row, the oldest row
        // ends the game if it still holds a brick; otherwise its remaining objects are destroyed
        // and play continues.
        if (rows[0].ContainsBrick() && rows.Count > RowsGenerator.instance.numberOfBrickPerRow)
        {
            GameManager.instance.GameOver();
            return true;
        }
        if (!rows[0].ContainsBrick() && rows.Count > RowsGenerator.instance.numberOfBrickPerRow)
        {
            // The list is copied because DestroySelf removes entries from rowObjects, and emptying
            // the row lets Row.CheckIfEmpty destroy it.
            List<RowObject> tempList = new List<RowObject>(rows[0].rowObjects);
            foreach (RowObject rowObject in tempList)
            {
                rowObject.DestroySelf();
            }
            return false;
        }
        return false;
    }

    public void RefreshBrickColors()
    {
        foreach (Row row in rows)
        {
            foreach (RowObject rowObject in row.rowObjects)
            {
                if (rowObject.objectType == RowObject.ObjectType.BRICK)
                {
                    rowObject.brickComponent.SetColorBasedOnLife();
                }
            }
        }
    }

    public void DestroyFirstRow()
    {
        rowCount = 0;
        // Destroys up to four of the oldest rows. DestroyThisRow removes each one from rows, so
        // index 0 is always the next oldest, and the count check stops early when fewer remain.
        for (int i = 0; i < 4 && rows.Count > 0; i++)
            rows[0].DestroyThisRow();
    }

    public void Reset()
    {
        rowCount = 0;
        // Stopping coroutines first ends the spawn loop and any row movement, so none of them
        // touches rows that are being destroyed.
        StopAllCoroutines();
        isScrollingRows = false;
        List<Row> tempList = new List<Row>(rows);
        foreach (Row row in tempList)
        {
            row.DestroyThisRow();
        }
        // Restarts the spawn cycle that Start began, since StopAllCoroutines ended it.
        StartCoroutine(CheckIfHaveToSpawnNewRow());
    }
}
