using System;
using UnityEngine;

/// <summary>A walking figure that is not an employee; employees read its depth.</summary>
[Serializable]
public class Walker : MonoBehaviour
{
    public float pDepthChange;
}
