using System;
using UnityEngine;

/// <summary>
/// While a tutorial runs, its step pID (a key of the "tutorial" table) lets through only the click
/// that the step expects, and that click moves it on to the next step; "end" finishes it. With no
/// tutorial running every click goes through.
/// </summary>
[Serializable]
public class Tutorial : MonoBehaviour
{
    public bool pActive;
    public string pID;

    public virtual void Awake()
    {
        YTBVars.pTutorial = this;
    }

    public virtual bool Click(string clickName)
    {
        if (!pActive)
            return true;
        if (JFunc.GetData("tutorial", pID, "click") != clickName)
            return false;
        pID = JFunc.GetData("tutorial", pID, "next");
        pActive = pID != "end";
        return true;
    }
}
