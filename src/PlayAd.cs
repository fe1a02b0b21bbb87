/*
 * Enables its button only while Vungle reports an ad as available. Showing an ad grants 500 gems
 * right after the play call.
 */
using UnityEngine;

public class PlayAd : MonoBehaviour {

	void Update () {
        GetComponent<UnityEngine.UI.Button>().interactable = Vungle.isAdvertAvailable();
	}
	
	public void ShowAd () {
        if (Vungle.isAdvertAvailable())
        {
            Vungle.playAd(false,"",6);
            GemManager.AddGems(500);
        }
	}
}
