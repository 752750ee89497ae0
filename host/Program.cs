/*
 * Stands in for the engine's player: loads the first scene, then runs frames on the commands read
 * from standard input and prints the screen as text.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Setup(args.Length > 1 ? args[1] : "French");
        Game.Start(args.Length > 0 ? args[0] : "Introduction");
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line.Trim());
    }

    /// <summary>press KEY, hold KEY SECONDS, wait SECONDS, scroll AMOUNT or show.</summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "press" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key):
                Game.Hold(key, 1);
                break;
            case "hold" when words.Length == 3 && Enum.TryParse(words[1], true, out KeyCode key):
                Game.Hold(key, Frames(words[2]));
                break;
            case "wait" when words.Length == 2:
                Game.Frames(Frames(words[1]));
                break;
            case "scroll" when words.Length == 2:
                Input.Scroll(float.Parse(words[1], CultureInfo.InvariantCulture));
                Game.Frames(1);
                break;
            case "show":
                Screen.Print();
                break;
            default:
                Console.WriteLine("Unknown command: " + command);
                break;
        }
    }

    private static int Frames(string seconds)
    {
        return (int)Math.Round(double.Parse(seconds, CultureInfo.InvariantCulture) / Engine.deltaTime);
    }
}
