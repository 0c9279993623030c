using System;
using UnityEngine;

/// <summary>The office. pDeskDirection is "R" or "L" per desk.</summary>
[Serializable]
public class Office : MonoBehaviour
{
    public string[] pDeskDirection;
}
