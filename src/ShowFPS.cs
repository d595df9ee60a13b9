/*
 * Shows a frames-per-second readout. Update counts frames and, once more than updateInterval
 * seconds of real time pass, stores frames over elapsed time and restarts the count; OnGUI draws
 * the truncated value at a fixed spot.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    
    /** Represents a Frames Per Second counter*/
    private float fps;
    private float lastInterval;
    private int frames = 0;
    public float updateInterval = 0.5f;

    private void Start()
    {

        this.lastInterval = Time.realtimeSinceStartup;
        this.frames = 0;

    }

    
    private void Update()
    {

        ++this.frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > this.lastInterval + updateInterval)
        {
            // For example, 31 frames over 0.52 s gives about 59.6, shown as 59.
            this.fps = this.frames / (timeNow - lastInterval);
            this.frames = 0;
            this.lastInterval = timeNow;
        }


    } 

    private void OnGUI()
    {
        int fpss = (int)this.fps;
        GUI.Label(new Rect(50f, 400f, 100, 20), fpss.ToString());
    }

}
