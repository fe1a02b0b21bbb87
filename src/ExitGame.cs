using UnityEngine;

public class ExitGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    public void ExitScene()
    {
        Application.Quit();
    }
}
