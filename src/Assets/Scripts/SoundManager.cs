/*
 * Plays glass-break and ball-fall clips through one AudioSource when CanvasControl's soundToggle
 * is on. It counts glass breaks, and the seventh ends the game and saves the best score.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public int count;
    AudioSource sound;
    public AudioClip glassBreak;
    public AudioClip ballFall;
    // Use this for initialization
    void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayGlassBreak()
    {
        // Breaks are counted even when sound is off. Only exactly 7 ends the game, so later breaks
        // do not repeat it.
        count++;
        sound.clip = glassBreak;
        if(FindObjectOfType<CanvasControl>().soundToggle == true)
        sound.Play();
        if(count == 7)
        {
            FindObjectOfType<CanvasControl>().OnGameOver();
            FindObjectOfType<Score>().SetBestScore();
        }
    }

    public void PlaySingleBallFall()
    {
        sound.clip = ballFall;
        if(FindObjectOfType<CanvasControl>().soundToggle == true)
        sound.Play();
    }
}
