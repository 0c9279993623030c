using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A queue of notices (title, message, button1Text, button1Target, button1Function). The button
/// sends button1Function to button1Target ("none" sends nothing) and shows the next notice, or
/// closes the box when there is none.
/// </summary>
[Serializable]
public class MessageBox : MonoBehaviour
{
    public GameObject pTitle;
    public GameObject pMessage;
    public GameObject pButton1;
    public bool pActive;
    UnityScript.Lang.Array pMessages = new UnityScript.Lang.Array();

    public virtual void AddMessage(Hashtable options)
    {
        pMessages.Add(options);
    }

    public virtual void Open()
    {
        Hashtable options = (Hashtable) pMessages[0];
        gameObject.SetActive(true);
        pActive = true;
        ((UILabel) pTitle.GetComponent(typeof(UILabel))).text = (string) options["title"];
        ((UILabel) pMessage.GetComponent(typeof(UILabel))).text = (string) options["message"];
        ((UILabel) pButton1.GetComponent(typeof(UILabel))).text = (string) options["button1Text"];
    }

    public virtual void Button1Click()
    {
        Hashtable options = (Hashtable) pMessages.Shift();
        if (pMessages.length > 0)
            Open();
        else
        {
            pActive = false;
            gameObject.SetActive(false);
        }
        if ((string) options["button1Function"] != "none")
            ((GameObject) options["button1Target"]).SendMessage((string) options["button1Function"]);
    }
}
