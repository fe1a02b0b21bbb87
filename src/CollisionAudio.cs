/*
 * Plays the attached AudioSource when the body hits something while it was moving fast.
 */
using UnityEngine;

public class CollisionAudio : MonoBehaviour {
    private AudioSource audio1;
    private Rigidbody2D RB2d;
    private float FinalVelocity;
	// Use this for initialization
	void Start () {
        audio1 = GetComponent<AudioSource>();
        RB2d = GetComponent<Rigidbody2D>();
	}
	
	/// <summary>
	/// Speed is sampled at the end of each frame, so the collision callback compares the velocity
	/// from before this contact's physics step.
	/// </summary>
	void LateUpdate () {
        FinalVelocity = RB2d.velocity.sqrMagnitude;
    }
    void OnCollisionEnter2D(Collision2D C2d)
    {
        
            // A squared speed above 25 means a speed above 5 units per second.
            if (FinalVelocity > 25)
            {
                audio1.Play();

            }
        
        
    }
    void OnCollisionStay2D(Collision2D C2d)
    {

    }
}
