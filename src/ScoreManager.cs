using UnityEngine;

/// <summary>
/// Holds the run's score: one point for each launch.
/// </summary>
public class ScoreManager : MonoBehaviour {
    private float Score;
    public void AddScore()
    {
        Score++;
    }
    public float GetScore()
    {
        return Score;
    }
}
