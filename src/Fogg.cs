using UnityEngine;

public class Fogg : MonoBehaviour {
    public GameObject PSObj;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {
        // The field now holds the spawned copy, which is destroyed after 10 seconds or at game
        // over.
        PSObj = Instantiate(PSObj);
        Destroy(PSObj,10f);
    }
	// Update is called once per frame
	void Update () {
        if (GameOverSetting.GameOver)
        {
            Destroy(PSObj);

        }
	}
}
