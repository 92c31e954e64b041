using System;
using UnityEngine;

// The game's start: scene 0 with the preferences kept in the working directory, then a player's
// commands from standard input, one a line. At the end of the input they are saved, as when the
// app quits.
Game.Boot("playerprefs.txt");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Game.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
PlayerPrefs.Save();
