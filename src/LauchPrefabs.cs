/*
 * Fires a random prefab from Materials on a repeating timer, first after FirstLaunch seconds and
 * then every RepeatLaunch seconds. Each launch spawns a spark, kicks the main camera, sets the new
 * body's velocity along the launcher's up direction and adds a point through ScoreManager. Nothing
 * is launched while GameOver is set.
 */
using UnityEngine;

public class LauchPrefabs : MonoBehaviour {
    public float LauchSpeed = 10;
    public GameObject[] Materials;
    public float FirstLaunch;
	public float RepeatLaunch;
    private Rigidbody2D  Launched_GO_RB;
    private GameObject Launched_GO;
    private int Length;
    public GameObject ExaustSpark;
    public float LauncherLeft;
    ScoreManager SM;
	// Use this for initialization
	void Start () {
        Length = Materials.Length;
        SM = FindObjectOfType<ScoreManager>();
        InvokeRepeating("Launch", FirstLaunch, RepeatLaunch);
	}
    void Launch()
    {
        if (GameOverSetting.GameOver) return;
        
        Instantiate(ExaustSpark, transform.position-(Vector3.forward*2), Quaternion.identity);
        // Recoil example: LauncherLeft 2 translates the camera 2 left and 0.5 down along its own
        // axes.
        Camera.main.transform.Translate((Vector2.left*LauncherLeft)+(Vector2.down*Mathf.Abs(LauncherLeft*0.25f)));
        // Random.Range with int bounds excludes Length, so every element can be picked and the
        // index stays in range.
        Launched_GO = Instantiate(Materials[Random.Range(0,Length)], gameObject.transform.position, gameObject.transform.rotation);
        Launched_GO_RB = Launched_GO.GetComponent<Rigidbody2D>();
        // Rotating (0, speed, 0) by the launcher's rotation aims the launch along its local up
        // axis.
        Launched_GO_RB.velocity = transform.rotation * (new Vector3(0, LauchSpeed, 0));
        SM.AddScore();
    }
	// Update is called once per frame
	void Update () {
	
	}
}
