// The engine's part, done by the start: the build's scenes, and each scene's objects with the names,
// tags and links that the scripts look up or read from the Inspector. Sprites and sounds are blank.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One frame at 60 frames a second; the tests count time in these steps, so 60 steps make one
    /// second of unscaled time.
    /// </summary>
    public const float Frame = 1f / 60f;

    /// <summary>
    /// LoadScene with a name outside this list logs an error and queues nothing, so the current
    /// scene stays.
    /// </summary>
    public static readonly string[] Build =
    {
        "Splash", "MenuScene", "AllLevels", "About", "Help", "level1", "level2",
        "GameOver", "GameOverLevel2", "Level1Complete", "Level2Complete"
    };

    /// <summary>
    /// A new player: lists the build, creates each scene's objects when it loads, and opens first.
    /// </summary>
    public static void Start(string first)
    {
        // Reset comes first because it drops earlier sceneLoaded handlers; each Start then leaves
        // one handler, and each scene's objects are created once.
        Engine.Reset();
        // Static, so it outlives scenes and earlier players; a new player starts with level 2
        // locked.
        UiManager.level2Unlocked = false;
        SceneManager.scenesInBuild = Build;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Debug.Log("Scene loaded: " + scene.name + " (" + mode + ")");
            Create(scene.name);
        };
        // LoadScene only queues; the Step ends by loading the scene and creating its objects,
        // whose Awake and Start wait for the next Step.
        SceneManager.LoadScene(first);
        Engine.Step(Frame);
    }

    /// <summary>
    /// A new object with one component of type T; with no parent it stays at the root.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Sets a field as the Inspector does, a private [SerializeField] one too.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // A misspelt field name makes GetField return null, and SetValue then throws a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Create(string scene)
    {
        // Every scene gets the canvas, the hidden OptionPanel and its MusicSlider, which Find can
        // reach only while the panel is active.
        GameObject canvas = new GameObject("Canvas");
        new GameObject("StartButton").transform.SetParent(canvas.transform);
        GameObject panel = new GameObject("OptionPanel");
        panel.transform.SetParent(canvas.transform);
        panel.SetActive(false);
        Slider slider = Add<Slider>("MusicSlider", panel);

        UiManager ui = Add<UiManager>("UiManager");
        ui.gameObject.tag = "ui";
        ui.scoreText = Add<Text>("ScoreText");
        // Both start hidden; the game-over tests expect them to be shown.
        ui.buttons = new[] { Add<Button>("ReplayButton"), Add<Button>("HomeButton") };
        foreach (Button button in ui.buttons)
        {
            button.gameObject.SetActive(false);
        }
        Button pause = Add<Button>("PauseButton");
        pause.image = pause.gameObject.AddComponent<Image>();
        // Private serialized fields, which can be reached only through Set.
        Set(ui, "myButton", pause);
        Set(ui, "PauseButtonOn", new Sprite { name = "PauseButtonOn" });
        Set(ui, "PauseButtonOff", new Sprite { name = "PauseButtonOff" });

        if (scene.StartsWith("level"))
        {
            // Substring(5) keeps what follows "level", so level2 gives Level2Complete.
            ui.nextLevel = "Level" + scene.Substring(5) + "Complete";
            // The enemy is named Enemy in both levels; only its tag tells them apart.
            CreateLevel(scene == "level1" ? "Enemy" : "Enemy2");
        }
        // The two game-over scenes and the two Complete scenes each get a FinalScore text and a
        // GameOverController.
        if (scene.StartsWith("GameOver") || scene.EndsWith("Complete"))
        {
            Add<Text>("FinalScore").gameObject.AddComponent<GameOverScoreController>();
            Add<GameOverController>("GameOverController");
        }
        switch (scene)
        {
            case "Splash":
                Add<BackFromMenu>("Back");
                break;
            case "MenuScene":
                Add<BackFromMenu>("Back");
                audioManagerScript music = Add<audioManagerScript>("Music");
                Set(music, "musicSource", music.gameObject.AddComponent<AudioSource>());
                Set(music, "musicSlider", slider);
                break;
            case "AllLevels":
                // Level2Button is a root object with an Image child; the tests read that child's
                // activeSelf to tell whether level 2 is open.
                Add<Image>("Image", new GameObject("Level2Button"));
                Add<BackFromAllLevels>("Back");
                break;
            case "About":
                Add<BackFromAbout>("Back");
                break;
            case "Help":
                Add<BackFromHelp>("Back");
                break;
            case "Level1Complete":
                Add<BackFromLvl1Com>("Back");
                break;
            case "Level2Complete":
                Add<BackFromLvl2Com>("Back");
                break;
            // level1, level2, GameOver and GameOverLevel2.
            default:
                Add<BackFromGame>("Back");
                break;
        }
    }

    static void CreateLevel(string enemyTag)
    {
        paddleScript paddle = Add<paddleScript>("Paddle");
        GameObject go = paddle.gameObject;
        // Kinematic, with a speed of 5 and an edge at maxX 2.5, the bounds that the paddle tests
        // expect.
        paddle.rb = go.AddComponent<Rigidbody2D>();
        paddle.rb.isKinematic = true;
        paddle.speed = 5f;
        paddle.maxX = 2.5f;
        paddle.cd1 = go.AddComponent<BoxCollider2D>();
        paddle.cd2 = go.AddComponent<BoxCollider2D>();
        paddle.pd1 = go.AddComponent<PolygonCollider2D>();
        paddle.pd2 = go.AddComponent<PolygonCollider2D>();

        // Parented to the paddle, the ball rides along until it is launched, which the tests see
        // as its parent turning null.
        BallScript ball = Add<BallScript>("Ball", go);
        ball.gameObject.tag = "Ball";
        ball.rb = ball.gameObject.AddComponent<Rigidbody2D>();
        ball.rb.isKinematic = true;
        // No gravity until the ball touches the paddle.
        ball.rb.gravityScale = 0f;
        ball.ps = paddle;
        ball.paddle = go;
        ball.cl = ball.gameObject.AddComponent<CircleCollider2D>();

        AudioManager sound = Add<AudioManager>("AudioManager");
        sound.BackgroundSound = sound.gameObject.AddComponent<AudioSource>();
        // Candy0 to Candy89, each with a body but no collider, all sharing one AudioManager.
        for (int i = 0; i < 90; i++)
        {
            CandyScript candy = Add<CandyScript>("Candy" + i);
            candy.gameObject.AddComponent<Rigidbody2D>();
            Set(candy, "am", sound);
        }
        // An object with no components.
        new GameObject("Enemy").tag = enemyTag;
        Add<Destroyer>("Destroyer");
    }
}
