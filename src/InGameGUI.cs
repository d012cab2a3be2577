using UnityEngine;

/// <summary>
/// The in-game screen; the speed-up icon's button calls GameManager.SpeedUp.
/// </summary>
public class InGameGUI : MonoBehaviour {

    public static InGameGUI instance;
    public GameObject speedUpIcon;

    void Awake() {
        instance = this;
    }

    public void ShowSpeedUpIcon() {
        speedUpIcon.SetActive(true);
    }

    public void HideSpeedUpIcon() {
        speedUpIcon.SetActive(false);
    }

    /// <summary>
    /// The speed-up is running, so the icon goes away.
    /// </summary>
    public void RunSpeedUpAction() {
        HideSpeedUpIcon();
    }
}
