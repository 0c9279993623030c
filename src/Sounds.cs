/*
 * Named shortcuts that each play one clip. Play looks up the active object named "Sounds" on every
 * call, sets the given name as its AudioSource's clip and plays it, so a later call replaces the
 * clip that an earlier one set on that source.
 */
using System;
using UnityEngine;

/// <summary>Each plays its clip through the AudioSource of the scene's "Sounds" object.</summary>
[Serializable]
public class Sounds
{
    public static void Hire()
    {
        Play("hire");
    }

    public static void Slide()
    {
        Play("slide");
    }

    public static void Click()
    {
        Play("click");
    }

    public static void Close()
    {
        Play("close");
    }

    public static void EmployeeCard()
    {
        Play("employeeCard");
    }

    public static void MoraleBoost()
    {
        Play("moraleBoost");
    }

    public static void Motivate()
    {
        Play("motivate");
    }

    static void Play(string clip)
    {
        AudioSource source = ((AudioSource) GameObject.Find("Sounds").GetComponent(typeof(AudioSource)));
        source.clip = clip;
        source.Play();
    }
}
