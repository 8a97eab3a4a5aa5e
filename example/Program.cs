// The host's part: builds the scene, runs the player loop and delivers trigger contacts; Main plays a game.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    // A new scene; eight glasses, each with its lid as child 0.
    public static GameObject[] BuildScene()
    {
        // Clears every object, pending Invoke, started script and the step count, and resets
        // timeScale to 1, so a second call starts a new game from time 0.
        PlayerLoop.NewScene();
        CanvasControl canvas = new GameObject("Canvas").AddComponent<CanvasControl>();
        // The panel starts hidden; Main later prints whether it was shown.
        canvas.gameOverPanel = new GameObject("GameOverPanel");
        canvas.gameOverPanel.SetActive(false);
        Score score = new GameObject("Score").AddComponent<Score>();
        // Each public Text field of Score gets its own object named after the field, so every
        // display Score writes to exists without naming the fields here.
        foreach (var field in typeof(Score).GetFields().Where(f => f.FieldType == typeof(Text)))
            field.SetValue(score, new GameObject(field.Name).AddComponent<Text>());
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.gameObject.AddComponent<AudioSource>();
        sound.glassBreak = new AudioClip { name = "glassBreak" };
        sound.ballFall = new AudioClip { name = "ballFall" };
        // The tests expect the glass to move 0.25 per box, which matches this speed.
        new GameObject("Glass").AddComponent<Glass>().speed = 0.25f;
        // A template of three pieces; Instantiate copies its children one by one, each after the
        // copy that holds them.
        GameObject shatterGlass = new GameObject("ShatterGlass");
        for (int i = 0; i < 3; i++)
            new GameObject("Piece").AddComponent<SpriteRenderer>().transform.SetParent(shatterGlass.transform);
        Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow };
        // Concatenating the four colours gives eight glasses, so index 1 is green, as is index 5.
        return colors.Concat(colors).Select(color =>
        {
            GameObject glass = new GameObject("Glass");
            glass.AddComponent<SpriteRenderer>().color = color;
            glass.AddComponent<GlassController>();
            GameObject lid = new GameObject("Lid");
            lid.transform.SetParent(glass.transform);
            lid.AddComponent<Collider2D>().isTrigger = true;
            // Every lid shares the one template.
            lid.AddComponent<GlassLid>().shatterGlass = shatterGlass;
            return glass;
        }).ToArray();
    }

    /// <summary>
    /// Name and tag are equal, so Main's printout shows which trigger was passed.
    /// </summary>
    public static Collider2D Tagged(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider2D>();

    public static Collider2D Ball(Color color)
    {
        GameObject ball = new GameObject($"{color} ball") { tag = "Ball" };
        ball.AddComponent<SpriteRenderer>().color = color;
        return ball.AddComponent<Collider2D>();
    }

    // The glass meets a trigger: it enters it, and its lid leaves it.
    public static void Pass(GameObject glass, Collider2D col)
    {
        // SendMessage reaches every script on the glass, and then the lid's scripts get the exit;
        // a ball parented to the glass is added after the lid, so child 0 stays the lid.
        glass.SendMessage("OnTriggerEnter2D", col);
        glass.transform.GetChild(0).gameObject.SendMessage("OnTriggerExit2D", col);
    }

    public static void Steps(int count)
    {
        // Each step is 0.02 s of game time, or does nothing at all while timeScale is 0.
        for (int i = 0; i < count; i++)
            PlayerLoop.FixedStep();
    }

    static void Main()
    {
        GameObject[] glasses = BuildScene();
        Transform glass = glasses[0].transform;
        CanvasControl canvas = Object.FindObjectOfType<CanvasControl>();
        Score score = Object.FindObjectOfType<Score>();
        // A local function that reads the variable score, so after the lookup further down it
        // shows the new scene's Score.
        void Hud() => Console.WriteLine($"HUD: best {score.highScore.text} at level {score.highLevel.text}");
        // The first step calls Start on every script, which loads the saved best score, before any
        // contact.
        Steps(1);
        Hud();
        foreach (Collider2D col in new[] { Ball(Color.green), Ball(Color.white), Tagged("GlassDestroyer"), Tagged("Box_2"), Tagged("Box_3"), Tagged("Flip"), Tagged("Flip"), Tagged("Box_4"), Tagged("Box_1") })
        {
            Pass(glasses[0], col);
            // Four steps, 0.08 s, between contacts.
            Steps(4);
            // childCount - 1 leaves the lid out of the ball count.
            Console.WriteLine($"{col.gameObject.name}: score {score.score.text}; glass at {glass.position} turned {glass.eulerAngles.z}, lid {glass.GetChild(0).gameObject.activeSelf}, {glass.childCount - 1} balls");
        }
        // After 1 + 9 × 4 + 1000 = 1037 steps, Time.time is about 20.74 s.
        Steps(1000);
        Console.WriteLine($"{Time.time} s: level {score.level.text}");
        for (int i = 1; i < 8; i++)
        {
            // Sound is on for glasses 1 to 6 and off for the seventh.
            canvas.soundToggle = i < 7;
            Pass(glasses[i], Tagged("GlassDestroyer"));
            // objects[^1] is the last object made; after an Instantiate of the piece template,
            // that is its last copied piece.
            Console.WriteLine($"empty glass breaks, sound {canvas.soundToggle}: pieces {PlayerLoop.objects[^1].GetComponent<SpriteRenderer>().color}");
        }
        // Steps return early while timeScale is 0, so the printed time shows how many of the ten
        // ran.
        Steps(10);
        Console.WriteLine($"game over: panel {canvas.gameOverPanel.activeSelf}, score {score.scoreOnGameOver.text}, level {score.levelOnGameOver.text}, best {PlayerPrefs.GetInt("BestScore")}; {Time.time} s after 10 steps");
        // A new scene does not clear PlayerPrefs, so the best score carries over.
        BuildScene();
        Steps(1);
        // The old Score is no longer among the scene's objects, so it is looked up again.
        score = Object.FindObjectOfType<Score>();
        Hud();
    }
}
