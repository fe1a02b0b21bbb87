/*
 * Jitters the object's transform every frame while the timer set by ShakeCam is positive. AddNoise
 * applies a single translation instead.
 */
using UnityEngine;

public class CamShake : MonoBehaviour {
    private float ShakeStrength,ShakeTime;
	// Use this for initialization
	void Start () {
        ShakeStrength = ShakeTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (ShakeTime > 0)
        {
            // Each axis moves by a whole number from -10 to 9, times the strength, because
            // Random.Range excludes 100 and the division is integer division.
            transform.Translate((Random.Range(-100, 100) / 10) * ShakeStrength, (Random.Range(-100, 100) / 10) * ShakeStrength, 0);
            ShakeTime -= Time.deltaTime;
        }
	}

    public void ShakeCam(float Strength, float time)
    {
        ShakeTime = time;
        ShakeStrength = Strength;
    }
    public void AddNoise(Vector3 Direction)
    {
        transform.Translate(Direction);
    }
}
