/*
 * A component whose only state is the public flag pPaused.
 */
using System;
using UnityEngine;

[Serializable]
public class JObject : MonoBehaviour
{
    public bool pPaused;
}
