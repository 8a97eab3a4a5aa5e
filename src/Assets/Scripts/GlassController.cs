/*
 * Moves the glass every physics step in one of four directions chosen by the last "Box_1" to
 * "Box_4" trigger it entered: left, up, right or down. The step size is read each time from the
 * speed of a Glass component found in the scene. A "Flip" trigger turns the glass 180 degrees over
 * one second and hides its first child. FlipEnded, invoked two seconds later, allows the next
 * flip. Entering "Box_1" shows that child again.
 */
using UnityEngine;

public class GlassController : MonoBehaviour
{
    string move;
    public GameObject glass;
    bool isFlipping = false;

    // Use this for initialization
    void Start()
    {
        move = "Box_1";
    }

    void FixedUpdate()
    {
        FindObjectOfType<CanvasControl>().StartPauseGame();
        Movement(move);
    }

    public void FlipEnded()
    {
        isFlipping = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "Flip" && !isFlipping)
        {
            isFlipping = true;
            // Any further "Flip" trigger is ignored until this delayed FlipEnded call clears
            // isFlipping.
            Invoke("FlipEnded", 2f);
            GameObject theChildGlassLid = transform.GetChild(0).gameObject;
            transform.GetChild(0).gameObject.SetActive(false);
            // Detaching all children and then reattaching only the first child leaves any other
            // children, such as balls parented by the lid, behind in the world while the glass
            // rotates.
            transform.DetachChildren();
            theChildGlassLid.transform.SetParent(transform);
            iTween.RotateTo(gameObject, transform.eulerAngles + new Vector3(0, 0, 180), 1);
        }
        else if (col.gameObject.tag == "Box_1")
        {
            transform.GetChild(0).gameObject.SetActive(true);
            // The child is made a trigger again so that its OnTriggerExit2D keeps receiving balls
            // after it is re-enabled.
            transform.GetChild(0).gameObject.GetComponent<Collider2D>().isTrigger = true;
            move = "Box_1";
        }
        else if (col.gameObject.tag == "Box_2")
        {
            move = "Box_2";
        }
        else if (col.gameObject.tag == "Box_3")
        {
            move = "Box_3";
        }
        else if (col.gameObject.tag == "Box_4")
        {
            move = "Box_4";
            // Snapping the rotation to zero removes any 180 degree turn left over from a flip.
            gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    void Movement(string decider)
    {
        if (decider == "Box_1")
        {
            // Each case moves by speed per fixed step, so a speed of 0.1 moves the glass 1 unit
            // every 10 physics steps.
            transform.position -= new Vector3(FindObjectOfType<Glass>().speed, 0, 0);
        }
        else if (decider == "Box_2")
        {
            transform.position += new Vector3(0, FindObjectOfType<Glass>().speed, 0);
        }
        else if (decider == "Box_3")
        {
            transform.position += new Vector3(FindObjectOfType<Glass>().speed, 0, 0);
        }
        else if (decider == "Box_4")
        {
            transform.position -= new Vector3(0, FindObjectOfType<Glass>().speed, 0);
        }
    }

}
