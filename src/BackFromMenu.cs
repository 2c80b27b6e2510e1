using UnityEngine;
using UnityEngine.SceneManagement;

public class BackFromMenu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
        // On this screen the back button quits the app instead of changing scene.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        // MenuScene itself does not reload: only another screen moves on to it.
        if (SceneManager.GetActiveScene().name != "MenuScene")
        {
            StartCoroutine(WaitForIt(1.0f));
        }

    }

    /// <summary>
    /// Loads MenuScene after waitTime scaled seconds. It is started again from every Update off
    /// MenuScene.
    /// </summary>
    System.Collections.IEnumerator WaitForIt(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("MenuScene");
        Time.timeScale = 1;
    }

}
