using UnityEngine;

public class FirstTimeInst : MonoBehaviour {
  
	// Use this for initialization
	void Start () {
        // Hidden once PlayOn.ShowRewAd has stored 0; a missing key keeps it shown.
        if (PlayerPrefs.GetInt("PlayOn", 1) == 0)
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
