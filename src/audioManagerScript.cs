/*
 * Sets the music volume from a UI slider when ControlVolume is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class audioManagerScript : MonoBehaviour
{
    [SerializeField]
    private AudioSource musicSource;
    [SerializeField]
    private Slider musicSlider;

    private AudioSource soundSource;
    [SerializeField]
    private Slider soundSlider;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {






    }

    public void ControlVolume()
    {
        // The slider value is used unchanged, and AudioSource volume runs from 0 to 1.
        musicSource.volume = musicSlider.value;

    }

}
