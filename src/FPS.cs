using UnityEngine;
using UnityEngine.UI;
public class FPS : MonoBehaviour
{
    Text T;
    float deltaTime;
    // Use this for initialization
    void Start()
    {
        T = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame averages the old value with the new frame time, halving older frames' weight.
        deltaTime += Time.deltaTime;
        deltaTime /= 2;
        T.text = "" + (1.0 / deltaTime);
    }
}
