/*
 * Publishes the shop item in use through a static instance.
 */
using UnityEngine;

public class ShopHandler : MonoBehaviour {

    public static ShopHandler instance;
    public ShopItem shopItemToUse;

    void Awake() {
        instance = this;
    }
}
