/*
 * Acts as a kill zone. A solid object that enters or leaves this trigger while its spring joint is
 * off is destroyed. Unless it carries Explode, it also costs a life, or ends the game if no lives
 * are left. SubScore copies Life onto the LifeBox slider.
 */
using UnityEngine;
using UnityEngine.UI;
public class DestroyTriggered : MonoBehaviour {
    public Slider LifeBox;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D DestroyableGO)
    {
        // The joint is read without a null check, so objects reaching this trigger need a
        // SpringJoint2D. An enabled joint means Draggablev2 is holding the object, so it is
        // spared.
        SpringJoint2D spring = DestroyableGO.gameObject.GetComponent<SpringJoint2D>();
        if (!spring.enabled && !GameOverSetting.GameOver && !DestroyableGO.isTrigger)
        {
            if (!DestroyableGO.GetComponent<Explode>())
            {
                // Life counts down to 0 first and the next loss sets GameOver, so starting with 10
                // lives allows 11 losses.
                if (GameOverSetting.Life <= 0) GameOverSetting.GameOver = true;
                else GameOverSetting.Life--;
                SubScore();
            }
            Destroy(DestroyableGO.gameObject);
        }

    }
    void OnTriggerExit2D(Collider2D DestroyableGO)
    {
        SpringJoint2D spring = DestroyableGO.gameObject.GetComponent<SpringJoint2D>();
        // Exit repeats the check, which catches an object that entered while being dragged and was
        // released inside the zone.
        if (!spring.enabled && !GameOverSetting.GameOver && !DestroyableGO.isTrigger)
        {
            if (!DestroyableGO.GetComponent<Explode>())
            {
                if (GameOverSetting.Life <= 0) GameOverSetting.GameOver = true;
                else GameOverSetting.Life--;
                SubScore();

            }

            Destroy(DestroyableGO.gameObject);
        }

    }
    public void SubScore()
    {
        LifeBox.value = GameOverSetting.Life;
    }
}
