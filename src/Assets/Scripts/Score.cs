/*
 * Keeps the running score and level, shows them in UI texts and stores the best result in
 * PlayerPrefs. ScoreFunction adds points and recolors the texts at random from six colors.
 * SetBestScore fills the game-over texts. It saves score and level only when the score beats the
 * stored best. GetBestScore reads the stored values back, or 0 when none are saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public int totalScore;
    public Text score;
    public Text level;
    public Text highScore;
    public Text highLevel;
    public Text scoreOnGameOver;
    public Text levelOnGameOver;
    public Text START_TEXT;
    public Text LEVEL_TEXT;
    int gameLevel = 1;

    Color[] colors = new Color[6];

    // Use this for initialization
    void Start()
    {
        Ads_Script.Instance.ShowBanner1();
        colors[0] = Color.red;
        colors[1] = Color.green;
        colors[2] = Color.blue;
        colors[3] = Color.yellow;
        colors[4] = Color.magenta;
        colors[5] = Color.white;

        // The first increase comes 20 seconds after Start and later ones every 15 seconds, so
        // level 2 starts at 20 s and level 3 at 35 s.
        InvokeRepeating("IncreaseLevel", 20, 15);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ScoreFunction(int points)
    {
        totalScore = totalScore + points;
        // The integer Random.Range excludes its maximum, so indices run 0 to 5.
        score.color = colors[Random.Range(0, colors.Length)];
        START_TEXT.color = colors[Random.Range(0, colors.Length)];
        score.text = totalScore.ToString();
    }

    public void SetBestScore()
    {
        scoreOnGameOver.text = totalScore.ToString();
        levelOnGameOver.text = gameLevel.ToString();
        int bestScore = PlayerPrefs.GetInt("BestScore");
        if (totalScore > bestScore)
        {
            PlayerPrefs.SetInt("BestScore", totalScore);
            // The level is saved only with a new best score, so it is the level of that run.
            PlayerPrefs.SetInt("HighestLevel", gameLevel);
        }

    }

    public void GetBestScore()
    {
        highScore.text = PlayerPrefs.GetInt("BestScore").ToString();
        highLevel.text = PlayerPrefs.GetInt("HighestLevel").ToString();
    }

    void IncreaseLevel()
    {
        gameLevel += 1;
        level.color = colors[Random.Range(0, colors.Length)];
        level.text = gameLevel.ToString();
        LEVEL_TEXT.color = colors[Random.Range(0, colors.Length)];
        FindObjectOfType<CanvasControl>().StartPauseGame();
    }

}
