/*
 * Spawns a copy of GO at the prefab's own position whenever Instantiate is called.
 */
using UnityEngine;

public class Instance : MonoBehaviour {
    public GameObject GO;
    public void Instantiate()
    {
        Object.Instantiate<GameObject>(GO);
    }
        
}
