using UnityEngine;

public class FitScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Canvas>().worldCamera = Camera.main;
        RectTransform RT = GetComponent<RectTransform>();
        RT.sizeDelta = new Vector2(Screen.width, Screen.height);
        float Reference =  Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        // X maps screen pixels onto the visible world width, twice the negative left edge. Y
        // assumes a visible height of 10 world units.
        RT.localScale = new Vector3(( -Reference / Screen.width)*2, (5f / Screen.height)*2, (1f/ 35.8f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
