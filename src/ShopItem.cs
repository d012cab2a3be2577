using UnityEngine;

/// <summary>
/// A ball of the shop; its name is its object's.
/// </summary>
public class ShopItem : MonoBehaviour {
}
