using UnityEngine;

/// <summary>
/// Shows the game's screens and handles the buttons of the pause, one-more-chance and game-over
/// screens.
/// </summary>
public class GUIManager : MonoBehaviour {

    public static GUIManager instance;

    public TutorialGUI tutorialGUI;
    public GameObject gameOverGUI;
    public GameObject pauseGUI;
    public GameObject oneMoreChanceGUI;
    public GetMoney getMoneyGUI;
    public InGameGUI inGameGUI;
    public MainMenuGUI mainMenuGUI;

    float timeScaleBeforePause = 1;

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

    /// <summary>
    /// Stops time until resume, which gives back the scale it had (2 while sped up).
    /// </summary>
    public void OnPauseButtonClicked() {
        GameManager.instance.GamePause();
        pauseGUI.SetActive(true);
        timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0;
    }

    public void OnResumeButtonClicked() {
        pauseGUI.SetActive(false);
        GameManager.instance.GamePlay();
        Time.timeScale = timeScaleBeforePause;
    }

    public void OnReviveButtonClicked() {
        // The cost is read first, as IsGameDead counts this game over; a tap without enough
        // coins changes nothing.
        int cost = GameManager.instance.GetRebirthMoney();
        if (ScoreHandler.instance.specialPoints < cost)
            return;
        if (GameManager.instance.IsGameDead()) {
            OnGiveUpButtonClicked();
        } else {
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

    public void OnShareButtonClicked() {
        BusinessManager.ShareScreenShoot(this);
    }

    public void OnHomeButtonClicked() {
        gameOverGUI.SetActive(false);
        inGameGUI.gameObject.SetActive(false);
        mainMenuGUI.gameObject.SetActive(true);
        GameManager.instance.gameState = GameManager.GameState.menu;
    }

    /// <summary>
    /// A rewarded video: once watched to the end, 50 coins and the GetMoney dialog.
    /// </summary>
    public void OnGetCoinButtonClicked() {
        BusinessManager.instance.Call_ShowVideoAd(completed => {
            if (completed) {
                ScoreHandler.instance.increaseSpecialPoints(50);
                CommentManager.instance.OnApplicationFocus50();
            }
        });
    }

    public void OnPlayAgainButtonClicked() {
        gameOverGUI.SetActive(false);
        GameManager.instance.StartGame();
    }
}
