/*
 * Holds the round's shared static state: lives, the game-over, paused and score-sent flags, the
 * remaining play-on count and the leaderboard id. Start resets all of it from inspector values.
 * After GameOver is set, Update spawns the exit menu at the camera height, disables button B,
 * pauses the game and reports the score once, guarded by Sent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
public class GameOverSetting : MonoBehaviour
{
    public GameObject ExitMenu;
    public static int Life;
    /// <summary>
    /// Sent keeps the game-over block from repeating; PlayOn clears it so a later game over runs
    /// the block again.
    /// </summary>
    public static bool GameOver, GamePaused, Sent;
    public GameObject ToastBox;
    public int PlayOnLimitE = 2;
    public Button B;
    public static int PlayOnLimit;
    public string ID;
    public static string LID;
	// Use this for initialization
	void Start () {
        
        Life = 10;
        LID = ID;
        PlayOnLimit = PlayOnLimitE;
        GameOver = false;
        Sent = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (GameOver && !Sent)
        {

            Instantiate(ExitMenu, new Vector3(50, MoveCam.CamPos, -2), Quaternion.identity);
            B.interactable = false;
            GamePaused = true;
            Sent = true;
            // The score is cast to long for the leaderboard, and only a failed report shows a
            // toast.
            Social.ReportScore((long)FindObjectOfType<ScoreManager>().GetScore(), LID, success =>{if (!success) FindObjectOfType<GameOverSetting>().MakeToast("_Unable To Report Score_");  });
        }
        // B stays disabled until something clears GamePaused, such as a successful PlayOn.
        if (!GamePaused)
        {
            B.interactable = true;
        }
	}
    public void MakeToast(string Toast)
    {

        Instantiate(ToastBox).GetComponentInChildren<Text>().text = Toast;
    
    }
}
