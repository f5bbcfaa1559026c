// Plays the engine's part for the game: builds the scene (Game), then runs the commands read from
// standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Utils.DebugUtil.ShowDebugs = true;
        Game.Build();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Game.Execute(line);
        }
    }
}
