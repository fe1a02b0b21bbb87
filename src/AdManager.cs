/*
 * Initializes Vungle ads and Google Play Games on Awake, then signs the user in on Start, logging
 * the result.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using UnityEngine.SocialPlatforms;
using UnityEngine.Analytics;


public class AdManager : MonoBehaviour {
    void Awake()
    {
        Vungle.init("YOUR_VUNGLE_APP_ID", "", "");
        // Must run before Start so Authenticate goes through Play Games.
        PlayGamesPlatform.Activate();
    }
    void Start()
    {
        Social.localUser.Authenticate(success => {
            if (success)
            {
                Debug.Log(success);
            }
            else
            {
                Debug.Log(success);
            }
        }

        );
    }
}
