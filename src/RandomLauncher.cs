/*
 * About once a second, spawns a random prefab at the launcher's starting position with a random
 * tilt and pushes it along its tilted up direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomLauncher : MonoBehaviour {

    public GameObject[] LaunchObj;
    int Length;
    Vector3 LaunchPos;
    float Tim;

    public float FireForce = 20f;

	// Use this for initialization
	void Start () {
        Length = LaunchObj.Length;
        Tim = 0f;
        LaunchPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        Tim += Time.deltaTime;
        if (Tim > 1f)
        {
            // Integer Random.Range excludes the maximum, so every array index can be picked and
            // the tilt runs from -60 to 59 degrees.
            GameObject Launched = Instantiate(LaunchObj[Random.Range(0, Length)], LaunchPos, Quaternion.Euler(0, 0, Random.Range(-60, 60)));

            Debug.Log(Launched.transform.up * 10);
            Launched.GetComponent<Rigidbody2D>().AddForce(Launched.transform.up * FireForce, ForceMode2D.Impulse);
            Tim = 0f;
        }
	}
}
