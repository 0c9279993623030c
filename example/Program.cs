using System;
using UnityEngine;

/// <summary>
/// The start: builds the office, runs one frame, then reads commands from standard input, one a line
/// (see Commands), and prints what the scripts print.
/// </summary>
public static class Program
{
    public static void Main()
    {
        OfficeScene.Build();
        Simulation.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
            Commands.Execute(line);
    }
}
