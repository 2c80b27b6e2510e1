using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Holds the clip source that CandyScript plays on every candy hit.
/// </summary>
public class AudioManager : MonoBehaviour
{

    /// <summary>
    /// Played by CandyScript each time the ball destroys a candy.
    /// </summary>
    public AudioSource BackgroundSound;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()

    {

       
    }


   


}
