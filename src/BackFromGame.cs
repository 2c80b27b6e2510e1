using UnityEngine;
using UnityEngine.SceneManagement;
public class BackFromGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Android's back button reads as Escape. Time scale is restored so a paused game never
        // reaches the menu.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("MenuScene");
            Time.timeScale = 1;
        }
    }
}
