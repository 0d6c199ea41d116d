using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The console host: starts the game and reads the player's input from standard input, one command
/// a line (tap X Y, press NAME, wait S, back, quit), printing what the game shows after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene.Start();
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            Console.WriteLine(Run(words) ?? GameScene.Status());
        }
        Host.Quit();
        Console.WriteLine(GameScene.Status());
    }

    /// <summary>
    /// Runs one command; returns an error line, or null when it ran.
    /// </summary>
    static string Run(string[] words)
    {
        float x, y;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap":
                if (words.Length != 3 || !Number(words[1], out x) || !Number(words[2], out y))
                {
                    break;
                }
                Host.Touch(x, y);
                return null;
            case "press":
                if (words.Length != 2)
                {
                    break;
                }
                if (!GameScene.Press(words[1]))
                {
                    return "no button " + words[1] + " to press";
                }
                // The screens follow the click at the frame's end, as they do in Unity.
                Host.Frame();
                return null;
            case "wait":
                if (words.Length != 2 || !Number(words[1], out x))
                {
                    break;
                }
                Host.Run(x);
                return null;
            case "back":
                Host.PressKey(KeyCode.Escape);
                Host.Frame();
                return null;
        }
        return "commands: tap X Y | press NAME | wait S | back | quit";
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
