/*
 * Opens a submenu by index and animates a vertical swap. ChangeFrame spawns the chosen prefab, and
 * then Update eases this object toward height Height_World while keeping the submenu exactly
 * Height_World below it. Nothing moves until a submenu exists.
 */
using UnityEngine;

public class OpenSubMenu : MonoBehaviour {

    public GameObject[] SubMenu;
    public float SwapSpeed = 3;
    private int SubMenuNo;
    private float Height_World;
    private Vector3 LastPos;
    private GameObject GO;
	// Use this for initialization
	void Start () {
        Height_World = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0,0)).y * 2;
        LastPos = transform.position;
        LastPos.y = Height_World;
	}
	
	// Update is called once per frame
	void Update () {
        if (GO == null) return;
        transform.position = Vector3.Lerp(transform.position, LastPos, SwapSpeed*Time.deltaTime);
        GO.transform.position = transform.position - new Vector3(0, Height_World, 0);
	}
    public void ChangeFrame(int i)
    {
        // The index is 1-based: ChangeFrame(1) spawns SubMenu[0].
        GO = Instantiate(SubMenu[--i], new Vector3(0, -Height_World / 2, 90), Quaternion.identity);
    }
}
