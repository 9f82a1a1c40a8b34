/*
 * Starts moving this object along a named iTween path after a configurable delay.
 */
using UnityEngine;

public class ItweenPathLv13 : MonoBehaviour {
 
 
 
 
    public float trainStartTime;
    public string TrainPath;
    private float percentsPerSecond = 0.02f;
 
    void Start()
    {
 
        // Renaming StartTrain breaks this string-based Invoke.
        Invoke("StartTrain", trainStartTime);
 
    }
 
 
    void StartTrain()
    {
        // Linear easing over 30 seconds keeps the speed constant, and the object turns to face
        // along the path.
        iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(TrainPath), "time", 30, "orientToPath", true,"easetype", iTween.EaseType.linear));
    }
}
