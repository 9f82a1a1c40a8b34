/*
 * Shows exactly one of three control objects on Awake, picked by the "control" string saved in
 * PlayerPrefs.
 */
using UnityEngine;

public class ControlSwitch : MonoBehaviour
{

    public GameObject tilt;
    public GameObject steer;
    public GameObject slider;

    void Awake()
    {
        // Each branch sets all three objects, so no earlier active state carries over.
        if (PlayerPrefs.GetString("control") == "tilt")
        {
            tilt.SetActive(true);
            steer.SetActive(false);
            slider.SetActive(false);
        }
        else if (PlayerPrefs.GetString("control") == "steer")
        {
            tilt.SetActive(false);
            steer.SetActive(true);
            slider.SetActive(false);
        }
        else if (PlayerPrefs.GetString("control") == "slider")
        {
            tilt.SetActive(false);
            steer.SetActive(false);
            slider.SetActive(true);
        }
        else
        {
            // A missing or unrecognised setting falls back to the slider, same as "slider".
            tilt.SetActive(false);
            steer.SetActive(false);
            slider.SetActive(true);
        }
    }

    void Start()
    {

    }

}
