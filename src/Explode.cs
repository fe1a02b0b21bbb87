/*
 * Turns the object into a timed bomb. The timer counts down in Update, and any collision sets it
 * negative at once. From then on, LateUpdate shakes the main camera, fires the Animator's Explode
 * trigger and enables the trigger circle collider. Bodies tagged PhysicsObjects that enter the
 * circle get an outward impulse. Once the animator reaches the Exploding state, the object leaves
 * a smoke puff and destroys itself.
 */
using UnityEngine;

public class Explode : MonoBehaviour {
    public float ExploadingFactor =10, ExplodingTimer = 5;
    public GameObject SmokePuff;
    public float ShakeStrength = 0.1f, ShakeTime = 0.3f;
    private CamShake SC;
    private Animator Exp_Anim;
    private CircleCollider2D CC2D;

    private int LastUpdate;
	// Use this for initialization
	void Start () {
        Exp_Anim = GetComponent<Animator>();

        SC = Camera.main.GetComponent<CamShake>();
        // The first CircleCollider2D marked as a trigger becomes the blast area; it is used later
        // without a check, so the object needs one.
        CircleCollider2D[] CCS = GetComponents<CircleCollider2D>();
        for (int i = 0; i < CCS.Length;i++)
        {
            if (CCS[i].isTrigger)
            {
                CC2D = CCS[i];
                break;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        ExplodingTimer -= Time.deltaTime;

        if (Exp_Anim.GetCurrentAnimatorStateInfo(0).IsName("Exploding") )
        {
            Instantiate(SmokePuff, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
	}
    void OnCollisionEnter2D()
    {
        ExplodingTimer = -1;
    }
    void OnTriggerEnter2D(Collider2D Obj)
    {
        if (Obj.tag != "PhysicsObjects")return;
        Vector3 Offset = Obj.transform.position - transform.position;
        // The impulse falls off linearly with distance. Example: radius 2, an object 0.5 away and
        // a factor of 10 give an impulse of 15 along the offset.
        Obj.attachedRigidbody.AddForce(Offset.normalized * (CC2D.radius - Offset.magnitude) * ExploadingFactor, ForceMode2D.Impulse);
    }
    void LateUpdate()
    {
        // The timer keeps falling after expiry, so the shake, trigger and collider enabling repeat
        // every frame until the object is destroyed.
        if (ExplodingTimer < 0)
        {
            SC.ShakeCam(ShakeStrength, ShakeTime);
            Exp_Anim.SetTrigger("Explode");
            CC2D.enabled = true;
           
        }
    }
}
