/*
 * Reports scores through Unity's Social API to the board named by leaderboardId, logging whether
 * each report succeeded.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour {

    public static Leaderboard instance;
    public string leaderboardId;

    void Awake() {
        instance = this;
    }

    public void reportScore(int score) {
        Social.ReportScore(score, leaderboardId, success => Debug.Log("Leaderboard: score " + score + " reported: " + success));
    }
}
