using UnityEngine;

public class MainMenuGUI : MonoBehaviour {

    public InGameGUI inGameGUI;

    /// <summary>
    /// The play button: continues the saved game if there is one, else starts a new one.
    /// </summary>
    public void OnPlayButtonClicked() {
        gameObject.SetActive(false);
        inGameGUI.gameObject.SetActive(true);
        if (GameManager.instance.SaveGameExists())
            GameManager.instance.StartSavedGame();
        else
            GameManager.instance.StartGame();
    }
}
