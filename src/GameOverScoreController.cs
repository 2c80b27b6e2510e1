using UnityEngine;
using UnityEngine.UI;

public class GameOverScoreController : MonoBehaviour
{

    Text txt;


    // Use this for initialization
    void Start()
    {
        txt = gameObject.GetComponent<Text>();
        // score.scores is static, so it still holds the finished level's points here.
        txt.text = "Score : " + Mathf.Round(score.scores);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
