/*
 * Moves the paddle left and right by setting its body's velocity from the sign of a single touch's
 * drag on Android, or of the Horizontal axis elsewhere, then clamps its x position to plus or
 * minus maxX. The polygon and box colliders are public for other scripts, and BallScript checks
 * pd1 and pd2 to restore gravity.
 */
using UnityEngine;

public class paddleScript : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed;
    public float maxX;
    Vector3 pos;
    bool currentPlatformAndroid;
    public BoxCollider2D cd1;
    public BoxCollider2D cd2;
    public PolygonCollider2D pd1;
    public PolygonCollider2D pd2;


    private void Awake()
    {
        // Touch input on Android; the Horizontal axis everywhere else.
        currentPlatformAndroid = Application.platform == RuntimePlatform.Android;
    }

    void Start()
    {
        if (currentPlatformAndroid == true)
        {
            Debug.Log("Android");
        }

        else
        {
            Debug.Log("Windows");
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (currentPlatformAndroid == true)
        {
            // With no touch or with two or more, velocity keeps its last value.
            if (Input.touchCount == 1)
            {
                float touchDeltaX = Input.touches[0].deltaPosition.x;

                if (touchDeltaX < 0)
                {
                    MoveLeft();
                }
                if (touchDeltaX > 0)
                {
                    MoveRight();
                }

                if (touchDeltaX == 0)
                {
                    Stop();
                }
            }
        }

        else
        {
            float h = Input.GetAxis("Horizontal");

            if (h < 0)
            {
                MoveLeft();
            }
            if (h > 0)
            {
                MoveRight();
            }

            if (h == 0)
            {
                Stop();
            }

            pos = transform.position;
            pos.x = Mathf.Clamp(pos.x, -maxX, maxX);
            transform.position = pos;
        }

        // Clamping keeps the paddle in range even while velocity still pushes outward, e.g. maxX
        // 2.5 and x 3.1 gives 2.5.
        pos = transform.position;
        pos.x = Mathf.Clamp(pos.x, -maxX, maxX);
        transform.position = pos;

    }

    void MoveLeft()

    {
        rb.velocity = new Vector2(-speed, 0);
    }

    void MoveRight()

    {
        rb.velocity = new Vector2(speed, 0);
    }


    void Stop()
    {
        rb.velocity = Vector2.zero;
    }




    /// <summary>
    /// The new speed takes effect on the next MoveLeft or MoveRight call.
    /// </summary>
    public void ControlPaddle(float newSpeed)

    {


        speed = newSpeed;

    }
}
