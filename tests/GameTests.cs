/*
 * Runs the game scripts on the engine imitation and checks the saved-best display and banner
 * request, the glass's path and flip, ball scoring and colour, breaking, levels over time, game
 * over and sound off. xUnit makes a new instance for each test, so each test builds a new scene
 * through the field initialisers. The constructor then captures console output and sets the saved
 * best to 0, since PlayerPrefs is static and outlives scenes.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;
using Object = UnityEngine.Object;

// One class, so that no two tests share the engine stand-in at once.
public class GameTests
{
    /// <summary>
    /// Field initialisers run before the constructor body, so the scene is built before output is
    /// captured.
    /// </summary>
    StringWriter output = new();
    GameObject[] glasses = BuildScene();
    Score score = Object.FindObjectOfType<Score>();

    public GameTests()
    {
        Console.SetOut(output);
        PlayerPrefs.SetInt("BestScore", 0);
    }

    /// <summary>
    /// Breaks glasses first to last inclusive, each with a new GlassDestroyer contact.
    /// </summary>
    void Break(int first, int last)
    {
        for (int i = first; i <= last; i++)
            Pass(glasses[i], Tagged("GlassDestroyer"));
    }

    [Fact]
    public void StartShowsSavedBestAndAsksForBanner1()
    {
        PlayerPrefs.SetInt("BestScore", 40);
        // One step runs every Start.
        Steps(1);
        Assert.Equal("40", score.highScore.text);
        Assert.Contains("banner 1", output.ToString());
    }

    [Fact]
    public void GlassTravelsTheLoopAtItsSpeed()
    {
        string path = "";
        foreach (string box in new[] { "Box_1", "Box_2", "Box_3", "Box_4" })
        {
            Pass(glasses[0], Tagged(box));
            Steps(1);
            path += glasses[0].transform.position;
        }
        // Each box moves the glass 0.25, so four boxes bring it back to the origin.
        Assert.Equal("(-0.25, 0, 0)(-0.25, 0.25, 0)(0, 0.25, 0)(0, 0, 0)", path);
    }

    [Fact]
    public void FlipLetsBallsGoOnceAndBox4Box1SetItBack()
    {
        Transform glass = glasses[0].transform, lid = glass.GetChild(0);
        Steps(1);
        Pass(glasses[0], Ball(Color.red));
        Pass(glasses[0], Tagged("Flip"));
        Pass(glasses[0], Tagged("Flip"));
        // After two Flips the lid is inactive, one child is left, the lid, and the glass is turned
        // 180.
        Assert.Equal((false, 1, 180f), (lid.gameObject.activeSelf, glass.childCount, glass.eulerAngles.z));
        Pass(glasses[0], Tagged("Box_4"));
        Pass(glasses[0], Tagged("Box_1"));
        Assert.Equal((true, 0f), (lid.gameObject.activeSelf, glass.eulerAngles.z));
    }

    [Fact]
    public void CaughtBallScoresByColourAndTakesTheGlassColour()
    {
        Steps(1);
        string scores = "";
        foreach (Color colour in new[] { Color.red, Color.green, Color.blue, Color.yellow, Color.white })
        {
            Collider2D ball = Ball(colour);
            Pass(glasses[1], ball);
            scores += score.score.text + " ";
            Assert.Equal((Color.green, glasses[1].transform), (ball.GetComponent<SpriteRenderer>().color, ball.transform.parent));
        }
        // On the green glass, the five ball colours add 2, 3, 3, 2 and 1.
        Assert.Equal("2 5 8 10 11 ", scores);
        Assert.Contains("ballFall", output.ToString());
    }

    [Fact]
    public void EmptyGlassBreaksAndAFullOnePassesOnce()
    {
        Steps(1);
        Pass(glasses[1], Ball(Color.white));
        Break(1, 1);
        // A glass holding a ball survives one GlassDestroyer contact; the second contact breaks
        // it.
        Assert.True(glasses[1].activeSelf);
        Break(1, 1);
        Assert.False(glasses[1].activeSelf);
        Assert.Contains("glassBreak", output.ToString());
        // The newest object, the last copied piece, takes the broken glass's green.
        Assert.Equal(Color.green, PlayerLoop.objects[^1].GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void LevelRisesAfter20SecondsThenEvery15()
    {
        // 1000 steps are 20 s, and 750 more are the next 15 s.
        Steps(1000);
        Assert.Equal("2", score.level.text);
        Steps(750);
        Assert.Equal("3", score.level.text);
    }

    [Fact]
    public void SeventhBrokenGlassEndsTheGameAndSavesTheBest()
    {
        GameObject panel = Object.FindObjectOfType<CanvasControl>().gameOverPanel;
        Steps(1);
        Pass(glasses[0], Ball(Color.white));
        Break(1, 6);
        Assert.False(panel.activeSelf);
        Break(7, 7);
        Steps(10);
        // The one ball gives a score of 1, and a time of 0.04 s means only one of the ten steps
        // ran before time stopped.
        Assert.Equal((true, "1", 1, 0.04f), (panel.activeSelf, score.scoreOnGameOver.text, PlayerPrefs.GetInt("BestScore"), Time.time));
    }

    [Fact]
    public void NoClipPlaysWithSoundOff()
    {
        Steps(1);
        Object.FindObjectOfType<CanvasControl>().soundToggle = false;
        Pass(glasses[0], Ball(Color.red));
        Break(1, 1);
        // AudioSource.Play writes lines containing "sound", so none may appear.
        Assert.DoesNotContain("sound", output.ToString());
    }
}
