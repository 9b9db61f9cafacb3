using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene 0 and plays input lines through it, keeping the screen's lines.
/// </summary>
public abstract class Play
{
    protected readonly List<string> Screen = new List<string>();

    protected Play()
    {
        Console.SetError(TextWriter.Null);
        Host.Screen = Screen.Add;
        Scenes.Register();
        Host.Start(0);
    }

    protected static void Lines(params string[] lines) => Array.ForEach(lines, Program.Play);

    protected static void Click(string name) => Lines("@" + name, "Mouse0", "");

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    /// <summary>
    /// Puts the events on clock places 1 to 3 in this order and begins the heist.
    /// </summary>
    protected static void Begin(params string[] events)
    {
        for (int i = 0; i < 3; i++)
        {
            Click(events[i]);
            Click("Clock" + (i + 1));
        }
        Click("BeginHeist");
        Lines("");
    }
}
