using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh at scene 0 through example's scenes and plays commands on it.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Game.Boot();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Game.Run(command);
    }

    /// <summary>What the game prints while it runs the commands.</summary>
    protected static string Printed(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Past the splash and the consent screen, to the menu.</summary>
    protected static void ToMenu()
    {
        Do("wait 3.1", "tap Consent ClickAccept", "wait 0.1");
    }

    /// <summary>Whether each button's collider takes taps.</summary>
    protected static bool[] Colliders(UIButton[] buttons) => buttons.Select(button => button.GetComponent<Collider>().enabled).ToArray();

    protected static GameObject Find(string path) => PlayerLoop.FindAny(path);

    protected static T Get<T>(string path) => PlayerLoop.FindAny(path).GetComponent<T>();
}
