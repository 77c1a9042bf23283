// Example host: starts the game on the engine stand-in (stubs/) and reads commands, one a line,
// until Exit is clicked or the input ends.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Game.Start();
        for (string line; Application.isPlaying && (line = System.Console.ReadLine()) != null;) Game.Run(line);
        if (Application.isPlaying) Application.Quit();
    }
}
