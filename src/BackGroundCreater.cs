/*
 * Tiles copies of the BackGround prefab in one horizontal row across the camera's view at startup,
 * and marks each copy static.
 */
using UnityEngine;

public class BackGroundCreater : MonoBehaviour {

    public GameObject BackGround;
	// Use this for initialization
	void Awake () {
        Vector3 Start_Pos = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Vector3 End_Pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Start_Pos.z = 1;
        Start_Pos.y += 10.24f/2;
        Start_Pos.x -= 10.24f/2;
        End_Pos.z = 0;
        End_Pos.x += 10.24f;
        // Example: if the screen spans x -5 to 5, the row starts at -10.12 and the end limit is
        // 15.24. Tiles go at -10.12, 0.12 and 10.36, and the loop stops at 20.6 because its left
        // edge, 15.48, is past the limit.
        while (Start_Pos.x-10.24f/2 < End_Pos.x)
        {
            GameObject GO = Instantiate(BackGround, Start_Pos, Quaternion.identity);
            GO.isStatic = true;
            Start_Pos.x += 10.24f;
        }
            
        
            
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
