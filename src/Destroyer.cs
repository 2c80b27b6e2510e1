using UnityEngine;

public class Destroyer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }


    /// <summary>
    /// Removes any Enemy-tagged object that collides with this one.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            Destroy(col.gameObject);
        }
    }




}
