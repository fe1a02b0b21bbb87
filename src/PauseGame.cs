using UnityEngine;
using UnityEngine.UI;
public class PauseGame : MonoBehaviour {
    public GameObject ExitMenu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void PauseTheGame()
    {
        GameOverSetting.GamePaused = true;
        // A time scale of 0 also halts physics and the scaled-time launch invokes.
        Time.timeScale = 0;
        // Spawns the menu at x 5.8, where GameOver_Menu_Enter holds it.
        Instantiate(ExitMenu,new Vector3(5.8f, 0, -1), Quaternion.identity);
        GetComponent<Button>().interactable = false;
    }
}
