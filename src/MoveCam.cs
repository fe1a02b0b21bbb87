/*
 * Eases the main camera each frame toward this object's starting position, with the height
 * replaced by the shared CamPos that other scripts set.
 */
using UnityEngine;

public class MoveCam : MonoBehaviour {
    public static float CamPos;
    private Vector3 NewPos;
    private float Tim;
    private float Offset;
	// Use this for initialization
	void Start () {
        CamPos = 0;
        NewPos = transform.position;
        
	}
	
	void LateUpdate () {
        NewPos.y = CamPos;
        // A factor of 3·deltaTime covers about 5% of the gap per frame at 60 fps.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, NewPos, 3 * Time.deltaTime);
	}
}
