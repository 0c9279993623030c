/*
 * Bobs an indicator up and down without end by chaining iTween moves. Each move calls Switch again
 * when it completes, alternating 10 units up with easeOutQuad and 10 units down with
 * easeOutBounce. Point restarts the cycle from a given position, Show punches the scale, and Hide
 * resets the scale and deactivates the object.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Exclamation : MonoBehaviour
{
    string direction;
    public Exclamation()
    {
        direction = "up";
    }
    
    public virtual void  Point(Vector3 startingPoint)
    {
        // Direction is reset so the first move always goes up from startingPoint.
        direction = "up";
        gameObject.transform.localPosition = startingPoint;
        Switch();
    }
    
    public virtual void  Switch()
    {
        int yVel = 0;
        string easeType = null;
        if (direction == "up")
        {
            yVel = 10;
            direction = "down";
            easeType = "easeOutQuad";
        }
        else
        {
            yVel = - 10;
            direction = "up";
            easeType = "easeOutBounce";
        }
        Hashtable moveArgs = new Hash();
        moveArgs.Add("islocal", true);
        moveArgs.Add("speed", 15);
        moveArgs.Add("easetype", easeType);
        moveArgs.Add("y", gameObject.transform.localPosition.y + yVel);
        moveArgs.Add("oncompletetarget", gameObject);
        moveArgs.Add("oncomplete", "Switch");
        iTween.MoveTo(gameObject, moveArgs);
    }
    
    public virtual void  Show()
    {
        Hashtable punchArgs = new Hash();
        punchArgs.Add("x", 0.7f);
        punchArgs.Add("y", 0.7f);
        punchArgs.Add("time", 1);
        iTween.PunchScale(gameObject, punchArgs);
    }
    
    public virtual void  Hide()
    {
        // Scale is set back to 1 before deactivating, so the next show starts from the base size.
        transform.localScale = new Vector3(1, 1, 1);
        gameObject.SetActive(false);
    }
    
    public virtual void Main()
    {
    }
}
