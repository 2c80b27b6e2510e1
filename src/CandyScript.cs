/*
 * A candy stays in place and, when the ball hits it, removes itself, adds a point and plays a
 * sound. Each candy resets the shared score as it starts.
 */
using UnityEngine;

public class CandyScript : MonoBehaviour
{
    public UiManager ui;
   [SerializeField]
    AudioManager am;

    Rigidbody2D rb;


    // Use this for initialization
    void Start()
    {
        ui = GameObject.FindWithTag("ui").GetComponent<UiManager>();
        ui.setScore();
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        // Zeroing velocity each physics step keeps the ball from pushing the candy.
        rb.velocity = Vector2.zero;
    }
    void OnCollisionEnter2D(Collision2D col)
    {


        if (col.gameObject.tag == "Ball")
        {
            Debug.Log(col.gameObject.name);
            Destroy(gameObject);
            ui.IncrementScore();

            am.BackgroundSound.Play();
        
           
        }
        
    }
}
