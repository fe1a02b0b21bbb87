/*
 * Tints the HealthBar image toward yellow or red, depending on the Slider value on this object,
 * each time SetColor is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour
{

    public GameObject HealthBar;

    public void SetColor()
    {
        // Example: a value of 10 lerps halfway toward yellow (t 0.5), and a value of 2 lerps 0.3
        // toward red. Color.Lerp clamps t to 0..1, so values of 15 or more leave the colour
        // unchanged.
        if (gameObject.GetComponent<Slider>().value > 5) { HealthBar.GetComponent<Image>().color = Color.Lerp(HealthBar.GetComponent<Image>().color, Color.yellow, (15 - gameObject.GetComponent<Slider>().value)*0.1f); }
        else { HealthBar.GetComponent<Image>().color = Color.Lerp(HealthBar.GetComponent<Image>().color, Color.red, (5 - gameObject.GetComponent<Slider>().value) * 0.1f); }


    }
   
}
