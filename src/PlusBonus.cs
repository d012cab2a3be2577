/*
 * A pickup that, when a ball's collider touches it, grants one extra ammo, spawns the BallPlus1
 * prefab at its position, removes itself from its row and plays a sound.
 */
using UnityEngine;

public class PlusBonus : MonoBehaviour
{

    private RowObject rowObject;

    // Use this for initialization
    void Start()
    {
        rowObject = GetComponent<RowObject>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            ShootHandler.instance.ammos += 1;
            InstantiatePlusOneText();
            rowObject.DestroySelf();
            SoundsManager.instance.PlayPlusOneAudio();
        }
    }

    private void InstantiatePlusOneText()
    {
        Instantiate(Resources.Load("BallPlus1"), transform.position, Quaternion.identity);
    }

}
