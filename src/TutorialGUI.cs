using UnityEngine;

/// <summary>
/// The tutorial panel, shown on the first game only; the scene wires its close button.
/// </summary>
public class TutorialGUI : MonoBehaviour {

    public void ShowIfNeverAppeared() {
        if (PlayerPrefs.GetInt("TutorialAppeared", 0) == 0) {
            PlayerPrefs.SetInt("TutorialAppeared", 1);
            PlayerPrefs.Save();
            gameObject.SetActive(true);
        }
    }
}
