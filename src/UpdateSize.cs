/*
 * Makes every registered object pulse in step, all sharing one scale. The x and y of that scale
 * shrink at 0.5 per second until they reach 0.6, then grow at 1.2 per second until they reach
 * 0.85. Starting from 1, the first shrink takes 0.8 s, each grow about 0.21 s and each later
 * shrink 0.5 s. The z stays at 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 刷新尺寸
/// </summary>
public class UpdateSize : MonoBehaviour
{
    Vector3 size = new Vector3(1, 1, 1);
    private bool isGrowing;
    public List<GameObject> list = new List<GameObject>();
    void Update()
    {
        if (!isGrowing)
        {
            size.x -= Time.deltaTime * 0.5f;
            size.y -= Time.deltaTime * 0.5f;
            if (size.x <= 0.6f)
            {
                isGrowing = !isGrowing;
            }
        }
        else
        {
            size.x += Time.deltaTime * 1.2f;
            size.y += Time.deltaTime * 1.2f;
            if (size.x >= 0.85f)
            {
                isGrowing = !isGrowing;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].transform.localScale = size;
            }
            else
            {
                // A destroyed object compares equal to null, so its entry is dropped here.
                list.RemoveAt(i);
            }
        }
    }
}
