/*
 * Launches the ball once the start button is hidden or U is released, then ends the level when the
 * ball hits an enemy. ControlTheBall only hides the button, and the next Update sees it inactive
 * and sets the ball free.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class BallScript : MonoBehaviour
{
    public Rigidbody2D rb;
    public UiManager ui;
    bool gameStarted;
    public GameObject startButton;
    public paddleScript ps;
    public GameObject paddle;
    public CircleCollider2D cl;

    public float gravityModifier = 1f;

    // Use this for initialization
    void Start()
    {
        GameObject canvas = GameObject.Find("Canvas");
        // Needs a Canvas object with a child named StartButton.
        startButton = canvas.transform.FindChild("StartButton").gameObject;

    }

    // Update is called once per frame
    public void Update()
    {
        

        if (gameStarted == false && !startButton.activeSelf)
        {
            // Unparenting and making the body dynamic lets the force move the ball, and
            // gameStarted limits this to one launch.
            transform.SetParent(null);
            rb.isKinematic = false;
            rb.AddForce(new Vector2(130f, 130f));
            gameStarted = true;
        }

        if (Input.GetKeyUp(KeyCode.U))
        {
           if (gameStarted == false)
            {
                transform.SetParent(null);
                rb.isKinematic = false;
                rb.AddForce(new Vector2(50f, 50f));
                gameStarted = true;
            }
        
        }
        
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            Destroy(gameObject);
            gameObject.SetActive(false);
            SceneManager.LoadScene("GameOver");
        }

        if (col.gameObject.tag == "Enemy2")
        {
            Destroy(gameObject);
            gameObject.SetActive(false);
            SceneManager.LoadScene("GameOverLevel2");
        }

        // Touching either paddle polygon sets gravity back to normal.
        if (ps.pd1.IsTouching(cl) || ps.pd2.IsTouching(cl))
        {
            rb.gravityScale = 1.0f;
        }


    }

    public void ControlTheBall()
    {
       
            startButton.SetActive(false);
        

    }
}
