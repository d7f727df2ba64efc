using System;
using UnityEngine;

[Serializable]
public class FPScounter : MonoBehaviour
{
    #region Public variables

    public float updateInterval = 0.5F;

    #endregion Public variables

    #region Private variables

    private float accum; // FPS accumulated over the interval
    private int frames; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    #endregion Private variables

    #region Main methods

    public virtual void Start()
    {
        // Needs a GUIText; without one the counter turns itself off.
        if (!GetComponent<GUIText>())
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        } else timeleft = updateInterval;
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds timeScale/deltaTime per frame. At timeScale 1 and 60 fps that adds 60; at timeScale
        // 0 it adds 0.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            GetComponent<GUIText>().text = "" + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

    #endregion Main methods
}
