/*
 * Scores balls as they leave the lid trigger. Red and yellow are worth 2, green and blue 3, white
 * 1, and any other color nothing. A scored ball is parented to the glass, and it is recolored to
 * the glass color when that is red, green, blue or yellow. Each exit reports its points to Score.
 * perGlassScore builds up until the lid leaves a "GlassDestroyer" trigger. If the glass caught
 * nothing, it shatters and is deactivated.
 */
using UnityEngine;

public class GlassLid : MonoBehaviour {
    /// <summary>
    /// Points for the current exit only; this is cleared after every exit.
    /// </summary>
    int score;
    /// <summary>
    /// Points caught since the last "GlassDestroyer" pass; EmptyGlassDestroyer clears it.
    /// </summary>
    int perGlassScore;
    AudioSource soundClip;
    public GameObject shatterGlass;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    private void OnTriggerExit2D(Collider2D col)
    {
        if(col.tag == "Ball")
        {
            // Scoring uses the ball's color before the recolor below. A white ball caught by a red
            // glass adds 1 now and adds 2 if it later leaves a lid again.
            if (col.gameObject.GetComponent<SpriteRenderer>().color == Color.red)
            {
                FindObjectOfType<SoundManager>().PlaySingleBallFall();
                col.gameObject.transform.SetParent(transform.parent);
                score += 2;
                perGlassScore += 2;
            }
            if (col.gameObject.GetComponent<SpriteRenderer>().color == Color.green)
            {
                FindObjectOfType<SoundManager>().PlaySingleBallFall();
                col.gameObject.transform.SetParent(transform.parent);
                score += 3;
                perGlassScore += 3;
            }
            if (col.gameObject.GetComponent<SpriteRenderer>().color == Color.blue)
            {
                FindObjectOfType<SoundManager>().PlaySingleBallFall();
                col.gameObject.transform.SetParent(transform.parent);
                score += 3;
                perGlassScore += 3;
            }
            if (col.gameObject.GetComponent<SpriteRenderer>().color == Color.yellow)
            {
                FindObjectOfType<SoundManager>().PlaySingleBallFall();
                col.gameObject.transform.SetParent(transform.parent);
                score += 2;
                perGlassScore += 2;
            }
            if (col.gameObject.GetComponent<SpriteRenderer>().color == Color.white)
            {
                FindObjectOfType<SoundManager>().PlaySingleBallFall();
                col.gameObject.transform.SetParent(transform.parent);
                score += 1;
                perGlassScore += 1;
            }
            // GetComponentInParent returns the first SpriteRenderer found on the lid or its
            // ancestors. A magenta or white glass leaves the ball's color unchanged.
            if(gameObject.GetComponentInParent<SpriteRenderer>().color == Color.red)
            {
                col.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            }
            if (gameObject.GetComponentInParent<SpriteRenderer>().color == Color.green)
            {
                col.gameObject.GetComponent<SpriteRenderer>().color = Color.green;
            }
            if (gameObject.GetComponentInParent<SpriteRenderer>().color == Color.blue)
            {
                col.gameObject.GetComponent<SpriteRenderer>().color = Color.blue;
            }
            if (gameObject.GetComponentInParent<SpriteRenderer>().color == Color.yellow)
            {
                col.gameObject.GetComponent<SpriteRenderer>().color = Color.yellow;
            }

        }
        // This runs on every exit, including non-ball colliders, and then it reports 0 points.
        FindObjectOfType<Score>().ScoreFunction(score);
        if(col.tag == "GlassDestroyer")
        {
            EmptyGlassDestroyer(perGlassScore);
        }
        // Cleared after reporting so the next exit does not resend these points.
        score = 0;
        
    }
    
    void EmptyGlassDestroyer(int perGlass)
    {
        // The argument already holds the total, so the field can be reset before the check.
        perGlassScore = 0; //reset
        if (perGlass == 0)
        {
            FindObjectOfType<SoundManager>().PlayGlassBreak();
            // Pieces spawn at a fixed world position, not at the glass.
            GameObject theShatteredGlass = Instantiate(shatterGlass, new Vector3(-5.7f, -5.7f, 0), Quaternion.identity);
            for (int i = 0; i < theShatteredGlass.transform.childCount; i++)
            {
                // Each shard takes the color of the glass sprite.
                theShatteredGlass.transform.GetChild(i).GetComponent<SpriteRenderer>().color = transform.parent.gameObject.GetComponent<SpriteRenderer>().color; //color of the shattered glass cube
            }
            transform.parent.gameObject.SetActive(false);
        }
    }
}
