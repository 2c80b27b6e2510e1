// The start: one short session played as a player would, through the scripts and the engine
// stand-in's frames, calling the UiManager methods that the buttons call.
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Steps whole frames until their sum reaches seconds, so a part frame counts as a whole one;
    /// Run(1.1f) is about 66 frames.
    /// </summary>
    static void Run(float seconds)
    {
        for (float t = 0f; t < seconds; t += Scenes.Frame)
        {
            Engine.Step(Scenes.Frame);
        }
    }

    /// <summary>
    /// Looked up on each use, since every scene load clears the objects and creates a new
    /// UiManager.
    /// </summary>
    static UiManager Ui => GameObject.FindWithTag("ui").GetComponent<UiManager>();

    public static void Main()
    {
        Scenes.Start("Splash");
        // Set after Scenes.Start, because its Engine.Reset puts the platform back to
        // WindowsPlayer.
        Application.platform = RuntimePlatform.Android;
        Run(1.1f);

        // The slider sits under OptionPanel, which starts hidden, and Find skips inactive objects,
        // so the panel must be shown first.
        Ui.Setting();
        GameObject.Find("MusicSlider").GetComponent<Slider>().value = 0.4f;
        GameObject music = GameObject.Find("Music");
        music.GetComponent<audioManagerScript>().ControlVolume();
        Debug.Log("Music volume: " + music.GetComponent<AudioSource>().volume);
        Ui.Back();
        Ui.Play();
        Run(Scenes.Frame);

        Ui.LoadLevel1();
        // One frame carries out the queued load, and the next runs the level's Awake and Start.
        Run(2 * Scenes.Frame);
        GameObject ball = GameObject.Find("Ball");
        GameObject paddle = GameObject.Find("Paddle");
        ball.GetComponent<BallScript>().ControlTheBall();
        Input.touches = new[] { new Touch { deltaPosition = new Vector2(-3f, 0f) } };
        Run(0.2f);
        Input.touches = new[] { new Touch() };
        Run(Scenes.Frame);
        Input.touches = new Touch[0];
        Debug.Log("Paddle x: " + paddle.transform.position.x);
        Engine.Contact(ball, paddle);
        // Kept before the loop: the last point loads Level1Complete, after which Ui would give
        // that scene's UiManager.
        Text scoreText = Ui.scoreText;
        for (int i = 0; i < 90; i++)
        {
            Engine.Contact(ball, GameObject.Find("Candy" + i));
            Run(Scenes.Frame);
        }
        Debug.Log(scoreText.text);
        // One more frame lets the completion screen fill in FinalScore.
        Run(Scenes.Frame);
        Debug.Log(GameObject.Find("FinalScore").GetComponent<Text>().text);
        // 3.1 seconds outlast Level1Complete's timed move to AllLevels, and level 2 is open by
        // then.
        Run(3.1f);

        Ui.LoadLevel2();
        Run(2 * Scenes.Frame);
        // Found again, because the old Ball left with level1's objects.
        ball = GameObject.Find("Ball");
        ball.GetComponent<BallScript>().ControlTheBall();
        Run(Scenes.Frame);
        for (int i = 0; i < 3; i++)
        {
            Engine.Contact(ball, GameObject.Find("Candy" + i));
        }
        Engine.Contact(ball, GameObject.Find("Enemy"));
        Run(2 * Scenes.Frame);
        Debug.Log(GameObject.Find("FinalScore").GetComponent<Text>().text);
        Ui.Home();
        Run(Scenes.Frame);
    }
}
