/*
 * Loads the named scene, first restoring normal time scale because PauseGame sets it to zero.
 */
using UnityEngine;

public class LaunchGame : MonoBehaviour {
    public string SceneName;
    public void LaunchLevel()
    {
        Time.timeScale = 1;
        Application.LoadLevel(SceneName);
    }
}
