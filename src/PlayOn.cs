/*
 * Offers a paid continue on the game-over screen. Within PlayOnLimit, and if 500 gems can be
 * spent, ShowRewAd clears the game-over flags, sets Life to 3, refreshes the life slider and
 * removes its own menu; otherwise it shows a toast. The menu also removes itself whenever the game
 * is not over.
 */
using UnityEngine;

public class PlayOn : MonoBehaviour
{
    public bool Development=true;
    void Awake()
    {
    }
    public void ShowRewAd()
    {
        if (GameOverSetting.PlayOnLimit > 0)
        {
            if (GemManager.UseGems(500))
            {

                FindObjectOfType<GameOverSetting>().MakeToast("_Play On_");
                GameOverSetting.GameOver = false;
                GameOverSetting.GamePaused = false;
                // Clearing Sent lets GameOverSetting show the menu and report the score again at
                // the next game over.
                GameOverSetting.Sent = false;
                GameOverSetting.PlayOnLimit--;
                GameOverSetting.Life = 3;
                FindObjectOfType<DestroyTriggered>().SubScore();
                // FirstTimeInst reads this saved flag and hides its object on later starts.
                PlayerPrefs.SetInt("PlayOn", 0);
                Destroy(transform.root.gameObject);

            }
            else { FindObjectOfType<GameOverSetting>().MakeToast("_Not Enough Gems_"); }
        }
        else
        {
            FindObjectOfType<GameOverSetting>().MakeToast("_PlayOn Limit Reached_");
        }
        
    }
    void Update()
    {
        if (!GameOverSetting.GameOver)
        {

            Destroy(transform.root.gameObject);
        }
    }
}
