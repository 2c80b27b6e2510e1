/*
 * Checks the game end to end on the engine stub. Each test opens a scene through Open, which sends
 * console output into log, starts a fresh player with Scenes.Start and steps a frame so that the
 * scene's Awake and Start run. A test then presses UiManager methods, reports contacts with
 * Engine.Contact or sets Input, steps frames, and asserts on the active scene, Time.timeScale, the
 * static score fields and counts read from log. Scenes.Start resets the static engine, so a test
 * may open several scenes in turn, and log keeps growing across them.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, then the rules they rest on, each through the scenes as the
/// start creates them and the stand-in's frames.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Every Open points Console.Out here again, so a test's counts cover all the scenes it opened.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Found anew each time, because each scene load brings a new UiManager.
    /// </summary>
    static UiManager Ui => GameObject.FindWithTag("ui").GetComponent<UiManager>();

    static string Active => SceneManager.GetActiveScene().name;

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Walks the parent's children, which finds inactive objects such as the hidden OptionPanel
    /// that GameObject.Find skips.
    /// </summary>
    static GameObject Child(string parent, string name) => Find(parent).transform.FindChild(name).gameObject;

    static void Steps(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(Scenes.Frame);
        }
    }

    /// <summary>
    /// The platform is set after Scenes.Start because Engine.Reset puts it back to WindowsPlayer.
    /// Start's own frame already loaded the scene, so frames 1 runs its Awake and Start, and frames
    /// 0 leaves them unrun.
    /// </summary>
    UiManager Open(string scene, RuntimePlatform platform = RuntimePlatform.WindowsPlayer, int frames = 1)
    {
        Console.SetOut(log);
        Scenes.Start(scene);
        Application.platform = platform;
        Steps(frames);
        return Ui;
    }

    /// <summary>
    /// Time is frozen first, so the later check for 1 shows that the press restored it; the one
    /// Step carries out the queued load.
    /// </summary>
    static void Press(Action press, string scene)
    {
        Time.timeScale = 0f;
        press();
        Steps(1);
        Assert.Equal(scene, Active);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Split gives one piece more than there are matches: two shows give three pieces, so 2.
    /// </summary>
    int Ads => log.ToString().Split("Advertisement.Show rewardedVideo").Length - 1;

    [Fact]
    public void MainMenuLoadsItsScreensOffersAdsAndQuits()
    {
        Open("MenuScene");
        Press(() => Ui.About(), "About");
        Press(() => Ui.Menu(), "MenuScene");
        Press(() => Ui.Help(), "Help");
        Press(() => Ui.Menu(), "MenuScene");
        Press(() => Ui.Play(), "AllLevels");
        Assert.Equal(2, Ads);
        Ui.Quit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SettingShowsTheOptionPanelAndBackOffersAnAdAndHidesIt()
    {
        UiManager ui = Open("MenuScene");
        ui.Setting();
        Assert.True(Child("Canvas", "OptionPanel").activeSelf);
        ui.Back();
        Assert.False(Child("Canvas", "OptionPanel").activeSelf);
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void MusicSliderSetsTheMusicVolume()
    {
        Open("MenuScene").Setting();
        // 0.3 lies inside the slider's 0 to 1 range, so it reaches the volume unclamped.
        Find("MusicSlider").GetComponent<Slider>().value = 0.3f;
        Find("Music").GetComponent<audioManagerScript>().ControlVolume();
        Assert.Equal(0.3f, Find("Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void SocialLinksOpenTheStudiosPages()
    {
        UiManager ui = Open("MenuScene");
        ui.Facebook();
        ui.Twitter();
        ui.Youtube();
        ui.MoreApps();
        // OpenURL appends, so the list keeps the order of the four calls.
        Assert.Equal(new[]
        {
            "https://facebook.com/examplegames", "https://twitter.com/ExampleGames",
            "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID",
            "https://play.google.com/store/search?q=example%20games&hl=en"
        }, Application.openedURLs);
    }

    [Fact]
    public void LevelSelectLoadsLevel1WithAnAdAndLevel2OnceUnlocked()
    {
        Open("AllLevels");
        Press(() => Ui.LoadLevel1(), "level1");
        Assert.Equal(1, Ads);
        Open("AllLevels");
        // With the Image under Level2Button hidden, LoadLevel2 is expected to load level2, though
        // this player never finished level 1.
        Child("Level2Button", "Image").SetActive(false);
        Press(() => Ui.LoadLevel2(), "level2");
    }

    [Fact]
    public void LockedLevel2LoadsAllLevelsAgain()
    {
        Open("AllLevels");
        Press(() => Ui.LoadLevel2(), "AllLevels");
        // One load line comes from Open and one from the refused press reloading AllLevels.
        Assert.Equal(2, log.ToString().Split("Scene loaded: AllLevels (Single)").Length - 1);
    }

    [Fact]
    public void StartButtonLaunchesTheBallOnTheNextFrameAndOnlyOnce()
    {
        Open("level1");
        GameObject ball = Find("Ball");
        Rigidbody2D rb = ball.GetComponent<Rigidbody2D>();
        ball.GetComponent<BallScript>().ControlTheBall();
        // The button hides at once, but the ball stays parented to the paddle until the next frame
        // frees and launches it.
        Assert.False(Child("Canvas", "StartButton").activeSelf);
        Assert.NotNull(ball.transform.parent);
        Steps(1);
        Assert.Null(ball.transform.parent);
        Assert.False(rb.isKinematic);
        Assert.Equal(2.6f, rb.velocity.x, 4);
        Assert.Equal(2.6f, rb.velocity.y, 4);
        // A press and release that GetKeyUp sees on the next frame; a second launch would change
        // the velocity, which must stay 2.6.
        Input.SetKey(KeyCode.U, true);
        Input.SetKey(KeyCode.U, false);
        Steps(2);
        Assert.Equal(2.6f, rb.velocity.x, 4);
    }

    [Fact]
    public void UKeyLaunchesTheBallWithTheSmallerPush()
    {
        Open("level1");
        Rigidbody2D rb = Find("Ball").GetComponent<Rigidbody2D>();
        Input.SetKey(KeyCode.U, true);
        Input.SetKey(KeyCode.U, false);
        Steps(1);
        Assert.Null(rb.transform.parent);
        Assert.False(rb.isKinematic);
        Assert.Equal(1f, rb.velocity.x, 4);
        Assert.Equal(1f, rb.velocity.y, 4);
    }

    [Fact]
    public void OnAndroidAOneFingerDragSteersThePaddleAndARestingFingerStopsIt()
    {
        Open("level1", RuntimePlatform.Android);
        GameObject paddle = Find("Paddle");
        Rigidbody2D rb = paddle.GetComponent<Rigidbody2D>();
        paddle.GetComponent<paddleScript>().ControlPaddle(3f);
        Input.touches = new[] { new Touch { deltaPosition = new Vector2(-2f, 0f) } };
        Steps(11);
        // -0.5 is ten frames of -3 × 1/60: the first of the 11 frames leaves the paddle in place.
        Assert.Equal(-3f, rb.velocity.x);
        Assert.Equal(-0.5f, paddle.transform.position.x, 3);
        // Two fingers, the second dragging right: the velocity stays -3, so only a lone finger
        // steers.
        Input.touches = new[] { new Touch(), new Touch { deltaPosition = new Vector2(2f, 0f) } };
        Steps(1);
        Assert.Equal(-3f, rb.velocity.x);
        // One finger with zero delta: the first frame stops the paddle, and the next five must
        // leave it where it stopped.
        Input.touches = new[] { new Touch() };
        Steps(1);
        float x = paddle.transform.position.x;
        Steps(5);
        Assert.Equal(0f, rb.velocity.x);
        Assert.Equal(x, paddle.transform.position.x);
    }

    [Fact]
    public void OffAndroidTheHorizontalAxisSteersThePaddleWithinMaxX()
    {
        Open("level1");
        GameObject paddle = Find("Paddle");
        Input.SetAxis("Horizontal", -1f);
        // Two seconds is more than reaching the edge needs; the position stops at -maxX, -2.5.
        Steps(120);
        Assert.Equal(-2.5f, paddle.transform.position.x);
        Input.SetAxis("Horizontal", 0f);
        Steps(2);
        Assert.Equal(0f, paddle.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-2.5f, paddle.transform.position.x);
    }

    [Fact]
    public void BallHittingACandyDestroysItScoresAndPlaysTheSound()
    {
        UiManager ui = Open("level1");
        Engine.Contact(Find("Ball"), Find("Candy0"));
        // score is static, so the point shows without stepping a frame.
        Assert.Equal(1, score.scores);
        Assert.Equal("Score: 1", ui.scoreText.text);
        Assert.True(Find("AudioManager").GetComponent<AudioManager>().BackgroundSound.isPlaying);
        Steps(1);
        // A destroyed candy leaves at the end of the frame, so Find gives null only after the
        // Step.
        Assert.Null(Find("Candy0"));
    }

    [Fact]
    public void CandiesResetTheScoreWhenTheyStartAndStayPut()
    {
        // Values set before Open show that loading level1 puts the statics back to 0, 1 and 90.
        score.scores = 5;
        score.level = 3;
        score.levelScore = 7;
        Open("level1");
        Assert.Equal((0, 1, 90), (score.scores, score.level, score.levelScore));
        Rigidbody2D rb = Find("Candy0").GetComponent<Rigidbody2D>();
        // x stays 0 only if the candy's velocity is zeroed before the frame's physics, which in
        // Step runs after FixedUpdate and before Update.
        rb.velocity = new Vector2(4f, 4f);
        Steps(1);
        Assert.Equal(Vector2.zero, rb.velocity);
        Assert.Equal(0f, rb.transform.position.x);
    }

    [Fact]
    public void NinetiethPointCompletesTheLevelAndUnlocksLevel2()
    {
        Open("level1");
        GameObject ball = Find("Ball");
        for (int i = 0; i < 90; i++)
        {
            Engine.Contact(ball, Find("Candy" + i));
        }
        // Ninety contacts in one frame: the test expects level 2 and a levelScore of 180 at once,
        // before any Step.
        Assert.Equal((2, 180), (score.level, score.levelScore));
        Assert.Equal(1, Ads);
        Steps(1);
        Assert.Equal("Level1Complete", Active);
        // 200 frames, 3.3 seconds, outlast Level1Complete's timed move to AllLevels.
        Steps(200);
        Assert.Equal("AllLevels", Active);
        Assert.False(Child("Level2Button", "Image").activeSelf);
        Press(() => Ui.LoadLevel2(), "level2");
    }

    [Fact]
    public void LastLevelEndsAtGameOver()
    {
        UiManager ui = Open("level2");
        // "none" is not in Scenes.Build; with the ninetieth point the test expects GameOver, and
        // the UiManager's own object hidden at once.
        ui.nextLevel = "none";
        score.scores = 89;
        ui.IncrementScore();
        Assert.False(ui.gameObject.activeSelf);
        Steps(1);
        Assert.Equal("GameOver", Active);
    }

    [Fact]
    public void EnemiesEndTheGameAndThePaddleTurnsOnTheBallsGravity()
    {
        Open("level1");
        GameObject ball = Find("Ball");
        Engine.Contact(ball, Find("Candy0"));
        Assert.Equal(0f, ball.GetComponent<Rigidbody2D>().gravityScale);
        Engine.Contact(ball, Find("Paddle"));
        Assert.Equal(1f, ball.GetComponent<Rigidbody2D>().gravityScale);
        Engine.Contact(ball, Find("Enemy"));
        // The ball hides at once; the scene changes only when the Step ends.
        Assert.False(ball.activeSelf);
        Steps(1);
        Assert.Equal("GameOver", Active);
        // level2's enemy is tagged Enemy2 and leads to GameOverLevel2 instead.
        Open("level2");
        Engine.Contact(Find("Ball"), Find("Enemy"));
        Steps(1);
        Assert.Equal("GameOverLevel2", Active);
    }

    [Fact]
    public void DestroyerRemovesOnlyEnemies()
    {
        Open("level1");
        // Neither the Destroyer nor the Enemy has a collider; the stub's Contact sends
        // OnCollisionEnter2D anyway.
        Engine.Contact(Find("Destroyer"), Find("Enemy"));
        Engine.Contact(Find("Destroyer"), Find("Candy0"));
        Steps(1);
        Assert.Null(Find("Enemy"));
        Assert.NotNull(Find("Candy0"));
    }

    [Fact]
    public void PauseTogglesOnlyBetweenOneAndZero()
    {
        UiManager ui = Open("level1");
        Image image = Find("PauseButton").GetComponent<Image>();
        ui.Pause();
        Assert.Equal((0f, "PauseButtonOff"), (Time.timeScale, image.overrideSprite.name));
        ui.Pause();
        Assert.Equal((1f, "PauseButtonOn"), (Time.timeScale, image.overrideSprite.name));
        // 0.5 is neither 0 nor 1, so Pause leaves the scale and the sprite as they are.
        Time.timeScale = 0.5f;
        ui.Pause();
        Assert.Equal((0.5f, "PauseButtonOn"), (Time.timeScale, image.overrideSprite.name));
    }

    [Fact]
    public void GameOverStopsPointsAndShowsTheButtons()
    {
        UiManager ui = Open("level1");
        ui.gameOverActivated();
        Assert.All(ui.buttons, b => Assert.True(b.gameObject.activeSelf));
        // After gameOverActivated, a candy hit adds no point.
        Engine.Contact(Find("Ball"), Find("Candy0"));
        Assert.Equal(0, score.scores);
    }

    [Fact]
    public void GameOverScreenShowsTheScoreAndLoadsTheChosenScenes()
    {
        // Set before Open; the GameOver scene has no candies to reset it.
        score.scores = 7;
        Open("GameOver");
        Assert.Equal("Score : 7", Find("FinalScore").GetComponent<Text>().text);
        Find("GameOverController").GetComponent<GameOverController>().LoadScene("Help");
        Steps(1);
        Assert.Equal("Help", Active);
        Open("GameOver");
        // Each press loads the next scene, so Replay runs in GameOver's UiManager and Home in
        // level1's.
        Press(() => Ui.Replay(), "level1");
        Press(() => Ui.Home(), "MenuScene");
        Open("GameOverLevel2");
        Press(() => Ui.Replay2(), "level2");
        // One ad over all three Opens, and every load was Single.
        Assert.Equal(1, Ads);
        Assert.DoesNotContain("(Additive)", log.ToString());
    }

    [Fact]
    public void BackButtonOnAndroidLeavesEachScreen()
    {
        foreach ((string from, string to) in new[]
        {
            ("About", "MenuScene"), ("Help", "MenuScene"), ("AllLevels", "MenuScene"), ("level1", "MenuScene"),
            ("Level1Complete", "AllLevels"), ("Level2Complete", "AllLevels")
        })
        {
            Open(from, RuntimePlatform.Android);
            // Escape stays held; the empty press only steps the frame in which the back script
            // sees it.
            Input.SetKey(KeyCode.Escape, true);
            Press(() => { }, to);
        }
        // On Splash the back key quits instead of loading a scene.
        Open("Splash", RuntimePlatform.Android);
        Input.SetKey(KeyCode.Escape, true);
        Steps(1);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BackButtonDoesNothingOffAndroid()
    {
        Open("About");
        Input.SetKey(KeyCode.Escape, true);
        Steps(5);
        Assert.Equal("About", Active);
    }

    [Fact]
    public void TimedScreensMoveOnAfterTheirScaledSeconds()
    {
        foreach (string scene in new[] { "Level1Complete", "Level2Complete" })
        {
            Open(scene);
            // The clock advances by scaled time, so 400 frames at scale 0 don't count toward the
            // wait.
            Time.timeScale = 0f;
            Steps(400);
            Time.timeScale = 1f;
            // 170 frames (2.83 s) are too few and 185 frames (3.08 s) are enough, so the wait
            // falls between them.
            Steps(170);
            Assert.Equal(scene, Active);
            Steps(15);
            Assert.Equal("AllLevels", Active);
        }
        Open("Splash");
        // Splash waits between 50 and 65 frames, 0.83 s to 1.08 s.
        Steps(50);
        Assert.Equal("Splash", Active);
        Steps(15);
        Assert.Equal("MenuScene", Active);
        Ui.Setting();
        // Two seconds later the panel is still shown, so nothing timed hides it.
        Steps(120);
        Assert.True(Child("Canvas", "OptionPanel").activeSelf);
    }

    [Fact]
    public void AdsShowOnlyOnceAUiManagerHasInitializedThem()
    {
        // frames 0 leaves the UiManager's Start unrun; with the ads not yet initialized, ShowAd
        // shows nothing.
        UiManager ui = Open("MenuScene", frames: 0);
        ui.ShowAd();
        Assert.Equal(0, Ads);
        Steps(1);
        ui.ShowAd();
        Assert.Equal(1, Ads);
        // Expected once the stub's Show reports Finished to the callback.
        Assert.Contains("The ad was successfully shown.", log.ToString());
    }

    [Fact]
    public void ScoreRules()
    {
        score.resetScore();
        score.incScore();
        Assert.Equal(1, score.scores);
        score.level = 4;
        score.resetScore();
        Assert.Equal((0, 1, 90), (score.scores, score.level, score.levelScore));
        // The component's reset, unlike resetScore, leaves levelScore at 46.
        new GameObject("Score").AddComponent<score>().reset();
        Assert.Equal((0, 1, 46), (score.scores, score.level, score.levelScore));
    }
}
