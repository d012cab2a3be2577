/*
 * A horizontal line of row objects that can step down one brick slot and removes itself once
 * emptied. The row manager starts MoveDown for each row, and CheckIfEmpty, started in Awake,
 * destroys the row after it has been filled, emptied and finished scrolling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row : MonoBehaviour
{

    public List<RowObject> rowObjects;
    public bool isScrollingDown;
    public int rowIndex;
    public float moveDownVelocity = 1.5f;

    void Awake()
    {
        rowObjects = new List<RowObject>();
        StartCoroutine(CheckIfEmpty());
        rowIndex = 0;
    }

    public IEnumerator CheckIfEmpty()
    {
        // Waiting for the first object keeps a freshly instantiated row, which its creator fills
        // after Awake, from being destroyed at once.
        while (rowObjects.Count == 0)
        {
            yield return new WaitForEndOfFrame();
        }

        while (rowObjects.Count > 0)
        {
            yield return new WaitForEndOfFrame();
        }

        while (isScrollingDown)
        {
            yield return new WaitForEndOfFrame();
        }

        DestroyThisRow();
    }

    public IEnumerator MoveDown()
    {
        /// Set row index
        rowIndex += 1;

        isScrollingDown = true;
        DestroyObjectThatNeedToBeDestroyedAtRowMoveDown();
        Vector2 targetPosition = transform.position;
        // Each step is one brick side plus one gap, the same pitch used to place rows, so a row at
        // rowIndex n sits n steps below the top.
        targetPosition.y = transform.position.y - RowsGenerator.instance.brickSideSize() - RowsGenerator.instance.spaceBetweenEachBrick;
        while ((Vector2)transform.position != targetPosition)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveDownVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        isScrollingDown = false;
    }

    public void DestroyObjectThatNeedToBeDestroyedAtRowMoveDown()
    {
        // The list is copied because DestroySelf removes entries from rowObjects, which would
        // break the foreach.
        List<RowObject> tempList = new List<RowObject>(rowObjects);
        foreach (RowObject rowObject in tempList)
        {
            if (rowObject.hasToBeDestroyedAtNextRowMoveDown)
            {
                rowObject.DestroySelf();
            }
        }
    }

    public bool ContainsBrick()
    {
        bool result = false;
        foreach (RowObject rowObject in rowObjects)
        {
            if (rowObject.objectType == RowObject.ObjectType.BRICK)
            {
                result = true;
            }
        }
        return result;
    }

    public void DestroyThisRow()
    {
        RowsManager.instance.rows.Remove(this);
        Destroy(gameObject);
    }
}
