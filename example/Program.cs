using System;

// The game's start: scene 0, then a player's commands from standard input, one a line.
Game.Boot();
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
