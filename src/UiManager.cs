/*
 * Handles the UI buttons: scene changes, pause, the options panel, rewarded ads and outside links,
 * plus score counting. Score state lives in score's static fields and level2Unlocked is static
 * too, so both survive scene loads. IncrementScore loads nextLevel once the target is met and sets
 * level2Unlocked, which the level list reads in Start to hide the Level2Button lock. Most
 * navigation methods set Time.timeScale to 1 because the time scale carries over from a paused
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UiManager : MonoBehaviour

{
    /// <summary>
    /// Shown by gameOverActivated.
    /// </summary>
    public Button[] buttons;
   

    /// <summary>
    /// Scene loaded when the level target is met; the value none loads GameOver instead.
    /// </summary>
    public string nextLevel;

    public Text scoreText;
    bool gameOver = false;

    [SerializeField]
    private Sprite PauseButtonOn;
    [SerializeField]
    private Sprite PauseButtonOff;
    [SerializeField]
    private Button myButton;


   


    [SerializeField]
    private Image LockImage;

    string gameId = "YOUR_GAME_ID";

    /// <summary>
    /// Static, as score's fields are, so the level list still knows after a scene load that a level
    /// was completed.
    /// </summary>
    public static bool level2Unlocked;
  

    // Use this for initialization
    void Start()


    {
        

        Advertisement.Initialize(gameId);
        gameOver = false;

        // Level2Button is in the level list only, which hides its lock once a level is complete.
        GameObject level2Button = GameObject.Find("Level2Button");
        if (level2Unlocked && level2Button != null)
        {
            GameObject img = level2Button.transform.FindChild("Image").gameObject;
            img.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void ShowAd()
    {
        // If the rewardedVideo placement is not ready, nothing is shown and the caller carries on
        // without an ad.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

        }
    }

    /// <summary>
    /// Only logs the outcome; no reward is given.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }




    public void setScore()
    {


        // Resets for any level of 1 or more; a level below 1 keeps its current values.
        if (score.level == 1)
            score.resetScore();

        if (score.level > 1)

            score.resetScore();



    }


    public void IncrementScore()
    {



        // After gameOverActivated no more points are counted, but the target check below still
        // runs.
        if (!gameOver)
        {
            score.incScore();
            scoreText.text = "Score: " + score.scores;
        }



        // On reaching the target the level goes up and the target grows by the score, e.g. 90
        // points at target 90 gives level 2 and target 180. Candies in the next scene call
        // setScore, which resets these values.
        if (score.scores >= score.levelScore)
        {
            score.level++;
            score.levelScore += score.scores;
            if (nextLevel == "none")

            {
                gameObject.SetActive(false);
                SceneManager.LoadScene("GameOver");
            }



            else
            {
                SceneManager.LoadScene(nextLevel);
               
                // Level2Button is not in this scene: the level list hides its lock when it starts.
                level2Unlocked = true;
                ShowAd();
                }
        }


    }

    public void gameOverActivated()
    {


        gameOver = true;


        foreach (Button button in buttons)
        {
            button.gameObject.SetActive(true);
        }



    }

    //Main Menu

    public void Menu()
    {

        SceneManager.LoadScene("MenuScene", LoadSceneMode.Single);
        Time.timeScale = 1;

    }

  

    /// <summary>
    /// Shows an ad if one is ready and closes the options panel; needs Canvas with a child
    /// OptionPanel.
    /// </summary>
    public void Back()

    {

       
        ShowAd();

            GameObject canvas = GameObject.Find("Canvas");
            GameObject optionPanel = canvas.transform.FindChild("OptionPanel").gameObject;
            optionPanel.SetActive(false);
        

        


    }

    /// <summary>
    /// Opens the options panel that Back closes.
    /// </summary>
    public void Setting()
    {


        GameObject canvas = GameObject.Find("Canvas");
        GameObject optionPanel = canvas.transform.FindChild("OptionPanel").gameObject;
        optionPanel.SetActive(true);



    }

    public void About()
    {

        ShowAd();
        SceneManager.LoadScene("About", LoadSceneMode.Single);
        Time.timeScale = 1;

    }
    public void Play()
    {
        SceneManager.LoadScene("AllLevels", LoadSceneMode.Single);
        Time.timeScale = 1;
    }

    public void Help()
    {

        ShowAd();

        SceneManager.LoadScene("Help", LoadSceneMode.Single);
        Time.timeScale = 1;


    }


    //AllLevels 

    public void LoadLevel1()
    {
        ShowAd();
        SceneManager.LoadScene("level1", LoadSceneMode.Single);
        Time.timeScale = 1;

    }





    public void LoadLevel2()
    {
      // Needs a Level2Button with a child named Image in the active scene.
      GameObject level2Button = GameObject.Find("Level2Button");
        GameObject img = level2Button.transform.FindChild("Image").gameObject;

        // A visible lock image on Level2Button means level 2 is locked. AllLevels is then loaded
        // again instead of level2.
        if (img.activeSelf)
        {
            SceneManager.LoadScene("AllLevels", LoadSceneMode.Single);
            Time.timeScale = 1;
        }
        else
        {
            SceneManager.LoadScene("level2", LoadSceneMode.Single);
            Time.timeScale = 1;

        }

    }

   
  

    public void Pause()
    {
        // Toggles only between exactly 1 and 0; any other time scale is left as it is. The button
        // shows PauseButtonOff while paused.
        if (Time.timeScale == 1)
        {
            myButton.image.overrideSprite = PauseButtonOff;
            Time.timeScale = 0;
        }

        else if (Time.timeScale == 0)
        {
            myButton.image.overrideSprite = PauseButtonOn;
            Time.timeScale = 1;
        }
    }

    public void Home()
    {



        SceneManager.LoadScene("MenuScene", LoadSceneMode.Single);
        Time.timeScale = 1;

    }


    /// <summary>
    /// Restarts level1 without an ad, unlike Replay2.
    /// </summary>
    public void Replay()
    {


        SceneManager.LoadScene("level1", LoadSceneMode.Single);
        Time.timeScale = 1;


    }

    public void Replay2()
    {

        ShowAd();

        SceneManager.LoadScene("level2", LoadSceneMode.Single);
        Time.timeScale = 1;


    }

    /// <summary>
    /// Ends the application on a device; Application.Quit is ignored in the Editor.
    /// </summary>
    public void Quit()
    {

            Application.Quit();
        
    }

   













    /// <summary>
    /// Each link method opens its page through the platform's URL handler.
    /// </summary>
    public void Facebook()
    {

        Application.OpenURL("https://facebook.com/examplegames");
    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/ExampleGames");

    }

    public void Youtube()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");

    }

    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/search?q=example%20games&hl=en");

    }



}
