using Assets.Scripts.Services;
using UnityEngine;

public class GameSetUp : MonoBehaviour
{

    
    
    // Use this for initialization
    void Start()
    {
        // Keeps the screen awake. Together with the next two lines it blocks auto-rotation into
        // either portrait orientation.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
