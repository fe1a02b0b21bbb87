using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class FBPost : MonoBehaviour {
    private int Taps;
	// Use this for initialization
	void Start () {

        // The button stays enabled until the share reward is claimed; a missing key counts as
        // unclaimed.
        GetComponent<UnityEngine.UI.Button>().interactable = PlayerPrefs.GetInt("FIRSTFBSHARE", 1) == 1;
	}
	
    public void ShareOnFB()
    {

        Application.OpenURL("https://facebook.com/sharer/sharer.php?app_id=YOUR_FACEBOOK_APP_ID&sdk=joey&u=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.ObbeLia.StackBox&display=popup&ref=plugin&src=share_button");
        // Taps are counted only while this object lives, so the reward comes on the second tap or
        // later.
        Taps++;
        if (Taps >= 2 && PlayerPrefs.GetInt("FIRSTFBSHARE", 1) == 1)
        {
            // Achievement and 1000 gems are granted once, and the persisted flag blocks repeats.
            Social.ReportProgress("ACHIEVEMENT_ID_FB_SHARE", 100.0, success => { });
            GemManager.AddGems(1000);
            PlayerPrefs.SetInt("FIRSTFBSHARE", 0);
        }
        GetComponent<UnityEngine.UI.Button>().interactable = PlayerPrefs.GetInt("FIRSTFBSHARE", 1) == 1;
    }
}
