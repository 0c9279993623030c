using System;

/// <summary>
/// Game-wide values. pActiveWindow is the window that takes input and runs the timers and tasks:
/// 1 is the office, and menus set 2.
/// </summary>
[Serializable]
public class JVars
{
    public static int pActiveWindow = 1;
}
