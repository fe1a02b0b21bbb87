/*
 * Lets one touch grab a physics object through its SpringJoint2D and drag it. FixedUpdate raycasts
 * at the first touch and, on a solid body with a joint, enables the joint with its anchor at the
 * touched spot. While dragging, it moves the joint's connected anchor to the finger and draws a
 * rope plus hand and aim sprites. LateUpdate disables the joint and hides the visuals when the
 * touch ends or is cancelled, and Dragging and SJ2D carry the grab between frames.
 */
using UnityEngine;

public class Draggablev2 : MonoBehaviour {
    /// <summary>
    /// Touch_Point holds the finger in world space, while Anchor holds the grab point in the
    /// grabbed object's local space.
    /// </summary>
    private Vector3 Touch_Point, Anchor;

    private bool Dragging;
    private SpringJoint2D SJ2D;
    private LineRenderer Rope;
    public GameObject Hand, Aim;
    private SpriteRenderer HandRenderer,AimRenderer;
    // Use this for initialization
    void Start()
    {
        Dragging = false;
        Rope = GetComponent<LineRenderer>();
        HandRenderer = Hand.GetComponent<SpriteRenderer>();
        AimRenderer = Aim.GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {

        if (Input.touchCount >= 1)
        {
            // Began, Moved and Stationary all count as holding; Ended and Canceled are handled in
            // LateUpdate.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Touch_Point = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                if (!Dragging)
                {
                    // A ray with zero direction only tests the point itself, which finds the
                    // collider under the finger.
                    RaycastHit2D Raycasthit = Physics2D.Raycast(Touch_Point, Vector2.zero);
                    Collider2D Coll = Raycasthit.collider;
                    if (Coll != null)
                        if (!Coll.isTrigger)
                            if (Coll.attachedRigidbody != null)
                            {
                                SJ2D = Coll.gameObject.GetComponent<SpringJoint2D>();
                                if (SJ2D != null)
                                {
                                    // A local anchor keeps the grab on the same spot of the object
                                    // as it moves and rotates.
                                    Anchor = SJ2D.transform.InverseTransformPoint(Touch_Point);
                                    SJ2D.enabled = true;
                                    SJ2D.anchor = Anchor;
                                    Dragging = true;

                                }

                            }

                }
                else
                {

                    if (SJ2D != null)
                    {

                        // Moving the connected anchor to the finger makes the spring pull the
                        // grabbed spot after it.
                        SJ2D.connectedAnchor = Touch_Point;

                        DrawRopeHandAim();
                    }
                    else RemoveRopeAimHand();
                }
            }


        }
    }
    void DrawRopeHandAim()
    {
        Rope.enabled = true;
        Vector3 Ropeanchor = SJ2D.transform.TransformPoint(Anchor);
        Ropeanchor.z = -1;
        Touch_Point.z = -1;
        Rope.SetPosition(0, Ropeanchor);
        Rope.SetPosition(1, Touch_Point);
        AimRenderer.enabled = true;
        HandRenderer.enabled = true;
        Aim.transform.position = Ropeanchor;
        Hand.transform.position = Touch_Point;

    }
    void RemoveRopeAimHand()
    {
        Rope.enabled = false;
        AimRenderer.enabled = false;
        HandRenderer.enabled = false;
    }

    void LateUpdate()
    {
        if (Input.touchCount >= 1)
        {
            // Release keeps SJ2D but disables it, and DestroyTriggered reads that disabled state
            // as "no longer held".
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                Dragging = false;
                RemoveRopeAimHand();
                if (SJ2D!=null)SJ2D.enabled = false;
            }


        }
    }
}
