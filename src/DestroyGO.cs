/*
 * Destroys whatever object is assigned to GO when DestroyGameObject is invoked.
 */
using UnityEngine;

public class DestroyGO : MonoBehaviour {
    public GameObject GO;
    public void DestroyGameObject()
    {
        Destroy(GO);
    }
}
