using System;
using UnityEngine;

/// <summary>
/// Counts time only while its window is the active one. At pTotalTime it sends pCallbackFunction to
/// pCallbackObject, then counts again from zero when looping, or stops. A new timer runs.
/// </summary>
[Serializable]
public class JTimer : MonoBehaviour
{
    public float pTotalTime;
    public int pActiveWindow = 1;
    public string pCallbackFunction;
    public GameObject pCallbackObject;
    public bool pLoop;
    float pTime;
    bool pRunning = true;

    public virtual void Setup(float totalTime, int activeWindow, string callbackFunction, GameObject callbackObject)
    {
        pTotalTime = totalTime;
        pActiveWindow = activeWindow;
        pCallbackFunction = callbackFunction;
        pCallbackObject = callbackObject;
        Reset();
    }

    public virtual void Reset()
    {
        pTime = 0;
        pRunning = true;
    }

    public virtual void Pause()
    {
        pRunning = false;
    }

    public virtual void Resume()
    {
        pRunning = true;
    }

    public virtual void Update()
    {
        if (!pRunning || JVars.pActiveWindow != pActiveWindow)
            return;
        pTime += Time.deltaTime;
        if (pTime < pTotalTime)
            return;
        // The callback may set the timer again, so it is stopped or restarted before the call.
        pTime = 0;
        pRunning = pLoop;
        pCallbackObject.SendMessage(pCallbackFunction);
    }
}
