using System;
using UnityEngine;

/// <summary>
/// The start: boots the game with its preferences in prefs.json in the working folder, then reads one
/// command a line until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Boot("prefs.json");
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Host.Run(line);
        }
        Host.Quit();
    }
}
