using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scenes, runs a frame (or N) for each input line and prints
/// what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Start(0);
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
        {
            Play(line);
        }
    }

    /// <summary>
    /// One input line: an optional frame count, then the keys held, "mouse=DX,DY" and "@NAME".
    /// </summary>
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        bool counted = words.Length > 0 && int.TryParse(words[0], out frames);
        frames = counted ? frames : 1;
        Input.held.Clear();
        Input.mouseX = Input.mouseY = 0;
        foreach (string word in words.Skip(counted ? 1 : 0))
        {
            if (word.StartsWith("mouse="))
            {
                float[] move = word.Substring(6).Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                Input.mouseX = move[0];
                Input.mouseY = move[1];
            }
            else if (word.StartsWith("@"))
            {
                Host.Pointer = Host.Find(word.Substring(1));
                Input.mousePosition = Host.Pointer?.transform.position ?? Input.mousePosition;
            }
            else if (Enum.TryParse(word, out KeyCode key))
            {
                Input.held.Add(key);
            }
            else
            {
                Console.Error.WriteLine("unknown key " + word);
            }
        }
        for (int i = 0; i < frames && !Host.quit; i++)
        {
            Host.Frame(1 / 60f);
        }
    }
}
