/*
 * Slides this UI element horizontally toward x 5.8 while keeping it at the camera's current
 * height.
 */
using UnityEngine;
public class GameOver_Menu_Enter : MonoBehaviour {
    private float StartPos;
    private RectTransform RT;
    private float XPos = 5.8f;
    private RectTransformUtility RTU = null;
    private Vector3 NewPos = new Vector3(0, 0, -1);
	// Use this for initialization
	void Start () {
        RT = GetComponent<RectTransform>();

	}
	
	// Update is called once per frame
	void Update () {
        // Lerping from the current x by 2·deltaTime eases the slide in: at 60 fps, each frame
        // covers about 3% of the remaining gap.
        NewPos.x = Mathf.Lerp(RT.position.x, XPos, 2f * Time.deltaTime);
        NewPos.y = Camera.main.transform.position.y;
        RT.position = NewPos;	}
}
