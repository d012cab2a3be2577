using UnityEngine;

/// <summary>
/// Shows the game's screens and handles the buttons of the one-more-chance and game-over screens.
/// </summary>
public class GUIManager : MonoBehaviour {

    public static GUIManager instance;

    public TutorialGUI tutorialGUI;
    public GameObject gameOverGUI;
    public GameObject oneMoreChanceGUI;
    public GetMoney getMoneyGUI;
    public InGameGUI inGameGUI;

    void Awake() {
        instance = this;
    }

    public void ShowGameOverGUI() {
        gameOverGUI.SetActive(true);
    }

    public void ShowOneMoreChanceGUI() {
        oneMoreChanceGUI.SetActive(true);
    }

    public void ShowGetMoneyGUI(int n) {
        getMoneyGUI.gameObject.SetActive(true);
        getMoneyGUI.SetText(n);
    }

    public void OnReviveButtonClicked() {
        // The cost is read first, as IsGameDead counts this game over.
        int cost = GameManager.instance.GetRebirthMoney();
        if (GameManager.instance.IsGameDead()) {
            OnGiveUpButtonClicked();
        } else if (ScoreHandler.instance.specialPoints >= cost) {
            ScoreHandler.instance.increaseSpecialPoints(-cost);
            RowsManager.instance.DestroyFirstRow();
            oneMoreChanceGUI.SetActive(false);
            GameManager.instance.GamePlay();
        }
    }

    public void OnGiveUpButtonClicked() {
        oneMoreChanceGUI.SetActive(false);
        GameManager.instance.oneMoreChanceUsed = true;
        GameManager.instance.GameOver();
    }

    public void OnPlayAgainButtonClicked() {
        gameOverGUI.SetActive(false);
        GameManager.instance.StartGame();
    }
}
