/*
 * On game over, spawns the Popps prefab and fires the GameOver animation. When the object's scale
 * reaches exactly zero, it grants one gem and destroys itself.
 */
using UnityEngine;

public class InstantiatePopps : MonoBehaviour {

    public GameObject Popps;
    private Animator Anim;

	// Use this for initialization
	void Start () {
        Anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (GameOverSetting.GameOver&&Popps!=null)
        {
            Instantiate(Popps, transform.position, Quaternion.LookRotation(Vector3.up));
            // Clearing Popps keeps the spawn and trigger from running again on later frames.
            Popps = null;
            Anim.SetTrigger("GameOver");
            
        }
        if (transform.localScale == Vector3.zero)
        {
            GemManager.AddGems(1);
            Destroy(gameObject);
        }
	}
}
