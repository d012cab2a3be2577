using UnityEngine;

/// <summary>
/// Found by name "DoubleCoin"; while coin2 is set each coin is worth 2.
/// </summary>
public class DoubleCoin : MonoBehaviour {
    public bool coin2;
}
