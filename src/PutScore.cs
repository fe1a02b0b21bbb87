/*
 * On start, compares the current score with the best score saved under the scene's name, and saves
 * and flags a new best. It then shows both scores, reports score achievements, adds to a
 * cumulative achievement and opens the leaderboard for the stored id.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class PutScore : MonoBehaviour {
    private ScoreManager SM;
    public Image HSBoard;
    public Text TextToDisplay;
	// Use this for initialization
	void Start () {
        SM = FindObjectOfType<ScoreManager>();
        // The high-score key is the scene name, so each level keeps its own best, and a missing
        // key reads as 0.
        float Score_val = PlayerPrefs.GetFloat(Application.loadedLevelName, 0);
        if (SM.GetScore() > Score_val)
        {
            PlayerPrefs.SetFloat(Application.loadedLevelName, SM.GetScore());
            Score_val = SM.GetScore();
            HSBoard.enabled = true;
        }
        else
        {
            HSBoard.enabled = false;
        }
        TextToDisplay.text = "CURRENT SCORE " + SM.GetScore() + "\n" + "HIGH SCORE " + Score_val;
        // Progress is a clamped percentage of each threshold: a best of 45 gives 100 toward 30 and
        // 56.25 toward 80.
        Social.ReportProgress("ACHIEVEMENT_ID_SCORE_30", Mathf.Clamp(Score_val*100/30,0,100), success => { });
        Social.ReportProgress("ACHIEVEMENT_ID_SCORE_80", Mathf.Clamp(Score_val * 100 / 80, 0, 100), success => { });
        Social.ReportProgress("ACHIEVEMENT_ID_SCORE_150", Mathf.Clamp(Score_val * 100 / 150, 0, 100), success => { });
        Social.ReportProgress("ACHIEVEMENT_ID_SCORE_200", Mathf.Clamp(Score_val * 100 / 200, 0, 100), success => { });
        // The incremental achievement receives the current score truncated to int, not the best
        // score.
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_TOTAL_SCORE", (int)SM.GetScore(), success => { });
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(GameOverSetting.LID);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
