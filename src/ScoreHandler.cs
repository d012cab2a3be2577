using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turn score and the coins (special points); coins and two flags are kept in PlayerPrefs.
/// </summary>
public class ScoreHandler : MonoBehaviour {

    public static ScoreHandler instance;

    public int score;
    public int specialPoints;
    public int isFirstEnter;
    public int playerComment;

    public Text scoreText;
    public Text specialPointsText;

    void Awake() {
        instance = this;
        specialPoints = PlayerPrefs.GetInt("specialPoints", 0);
        isFirstEnter = PlayerPrefs.GetInt("isFirstEnter", 0);
        playerComment = PlayerPrefs.GetInt("playerComment", 0);
    }

    void Update() {
        if (scoreText != null)
            scoreText.text = score.ToString();
        if (specialPointsText != null)
            specialPointsText.text = specialPoints.ToString();
    }

    public void reset() {
        score = 0;
    }

    public void increaseScore(int n) {
        score += n;
    }

    /// <summary>
    /// The life of a new brick: the current score.
    /// </summary>
    public int GetScoreEx() {
        return score;
    }

    public void increaseSpecialPoints(int n) {
        specialPoints += n;
        PlayerPrefs.SetInt("specialPoints", specialPoints);
        PlayerPrefs.Save();
    }

    public void SetFirstEnter(int n) {
        isFirstEnter = n;
        PlayerPrefs.SetInt("isFirstEnter", n);
        PlayerPrefs.Save();
    }

    public void PlayerComment(int n) {
        playerComment = n;
        PlayerPrefs.SetInt("playerComment", n);
        PlayerPrefs.Save();
    }
}
