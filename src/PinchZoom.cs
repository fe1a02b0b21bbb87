using UnityEngine;

public class PinchZoom : MonoBehaviour {
    private Vector2 TPDir;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount == 2)
        {
            Vector2 Pos0 = Input.GetTouch(0).position;
            Vector2 Pos1 = Input.GetTouch(1).position;
            // Records the finger spread when the second finger lands.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
                TPDir = Pos1 - Pos0;
            if (Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                // Zoom changes by the change in spread since the last move, measured in screen widths.
                GetComponent<Camera>().orthographicSize -= ((Pos1 - Pos0).magnitude - TPDir.magnitude) / Screen.width;
                TPDir = Pos1 - Pos0;
                GetComponent<Camera>().orthographicSize = Mathf.Clamp(GetComponent<Camera>().orthographicSize, 5, 10);
                // Size 5 to 10 gives a target of 0.55 to 5.55, which keeps the view's bottom edge
                // at -4.45.
                MoveCam.CamPos = GetComponent<Camera>().orthographicSize - 4.45f;
            }
        }
	}
}
