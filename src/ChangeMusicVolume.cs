using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Volume changes go through audioManagerScript.ControlVolume instead.
/// </summary>
public class ChangeMusicVolume : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {

       

    }




}
