using System;
using UnityEngine;

/// <summary>The box that shows an opportunity found by research, a row of the "opportunities" table.</summary>
[Serializable]
public class Opportunity : MonoBehaviour
{
    public GameObject pName;
    public GameObject pText;

    public virtual void Open(string id, bool flag)
    {
        gameObject.SetActive(true);
        ((UILabel) pName.GetComponent(typeof(UILabel))).text = JFunc.GetData("opportunities", id, "name");
        ((UILabel) pText.GetComponent(typeof(UILabel))).text = JFunc.GetData("opportunities", id, "text");
    }

    public virtual void CloseClick()
    {
        gameObject.SetActive(false);
    }
}
