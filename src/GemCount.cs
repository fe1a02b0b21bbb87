using UnityEngine;
using UnityEngine.UI;
public class GemCount : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Polled every frame, so any gem change shows without notification.
        GetComponent<Text>().text = "" + GemManager.QueryGems();
	}
}
