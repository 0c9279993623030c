using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A queue of conversations (dialogue, result, face, name, targetObject, targetFunction). Closing one
/// shows the next, or closes the box when there is none, and sends targetFunction to targetObject.
/// </summary>
[Serializable]
public class DialogueBox : MonoBehaviour
{
    public GameObject pDialogue;
    public GameObject pResult;
    public GameObject pName;
    public GameObject pFace;
    UnityScript.Lang.Array pDialogues = new UnityScript.Lang.Array();

    public virtual void AddDialogue(Hashtable options)
    {
        pDialogues.Add(options);
    }

    public virtual void Open()
    {
        Hashtable options = (Hashtable) pDialogues[0];
        gameObject.SetActive(true);
        ((UILabel) pDialogue.GetComponent(typeof(UILabel))).text = (string) options["dialogue"];
        ((UILabel) pResult.GetComponent(typeof(UILabel))).text = (string) options["result"];
        ((UILabel) pName.GetComponent(typeof(UILabel))).text = (string) options["name"];
        ((UISprite) pFace.GetComponent(typeof(UISprite))).spriteName = YTBVars.pFaceStrings[(int) options["face"]] + " L";
    }

    public virtual void CloseClick()
    {
        Hashtable options = (Hashtable) pDialogues.Shift();
        if (pDialogues.length > 0)
            Open();
        else
            gameObject.SetActive(false);
        ((GameObject) options["targetObject"]).SendMessage((string) options["targetFunction"]);
    }
}
