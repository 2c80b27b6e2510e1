/*
 * Leaves the level-complete screen for AllLevels on the Android back key or after a timed wait,
 * and sets the time scale back to 1 so the level list runs unpaused.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class BackFromLvl1Com : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("AllLevels");
            Time.timeScale = 1;
        }

        // A new three-second wait starts each frame, and the first one to finish loads AllLevels.
        StartCoroutine(WaitForIt(3.0f));
    }

    IEnumerator WaitForIt(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("AllLevels");
        Time.timeScale = 1;
    }
}
