//	The screen will never sleep.

using UnityEngine;

public class ScreenAlwaysOn : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // This setting is global and stays after this object is destroyed.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
