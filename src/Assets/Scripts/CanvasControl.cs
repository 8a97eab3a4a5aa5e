/*
 * Holds the game-over panel and a sound flag, loads the best score when the scene starts, shows
 * the panel on game over and stops time once it is over.
 */
using UnityEngine;

public class CanvasControl : MonoBehaviour
{
    public bool soundToggle = true;
    public GameObject gameOverPanel;
    bool isGameOver = false;

    // Use this for initialization
    void Start()
    {
        FindObjectOfType<Score>().GetBestScore();
    }

    public void OnGameOver()
    {
        isGameOver = true;
        gameOverPanel.SetActive(true);
    }

    public void StartPauseGame()
    {
        Time.timeScale = isGameOver ? 0 : 1;
    }
}
