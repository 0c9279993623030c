using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Builds the office before each test and drives it as the host does.</summary>
public abstract class OfficeTest
{
    protected const string CloseDialogue = "call \"Dialogue Box\" CloseClick";
    protected const string CloseMessage = "call \"Message Box\" Button1Click";

    protected OfficeTest()
    {
        OfficeScene.Build();
        Simulation.Frame();
    }

    protected static T Get<T>(string path) where T : Component => (T) OfficeScene.Find(path).GetComponent(typeof(T));
    protected static Employee Emp(string name) => Get<Employee>(name);
    protected static GameState State => Get<GameState>("GameState");
    protected static string Text(string path) => Get<UILabel>(path).text;
    protected static bool Shown(string path) => OfficeScene.Find(path).activeSelf;
    protected static Vector3 At(string path) => OfficeScene.Find(path).transform.localPosition;

    /// <summary>The host's output for these command lines.</summary>
    protected static string Host(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Commands.Execute(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Runs the command lines; neither a command nor a script run by them may fail.</summary>
    protected static void Run(params string[] lines) => Assert.DoesNotContain("error:", Host(lines));

    /// <summary>Runs frames until the condition holds, at most for the given seconds; false if it never does.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (float time = 0; time < seconds && !condition(); time += Time.deltaTime)
            Simulation.Frame();
        return condition();
    }
}
