using UnityEngine;
using UnityEngine.UI;

public class Instantiate : MonoBehaviour {
    public GameObject ObjectToInstantiate;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Instantiatee()
    {
        // The field is replaced by the spawned copy, so the button is disabled to allow one spawn.
        // The copy goes under this object's grandparent.
        ObjectToInstantiate = MonoBehaviour.Instantiate<GameObject>(ObjectToInstantiate);
        ObjectToInstantiate.transform.SetParent(transform.parent.parent);
        gameObject.GetComponent<Button>().interactable = false;
    }
}
