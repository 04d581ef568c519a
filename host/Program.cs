using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start of the game: `Host [SceneName]` builds that scene (MainMenu by default), then reads
/// typed commands, one a line, until quit, the end of the input or Application.Quit. What `screen`
/// prints goes to standard output; the game's log goes to standard error.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "MainMenu";
        // PlayerPrefs live in GAME_DATA, by default the folder save/ in the working directory.
        string dataDir = Environment.GetEnvironmentVariable("GAME_DATA");
        if (string.IsNullOrEmpty(dataDir))
        {
            dataDir = "save";
        }
        int seed;
        if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out seed))
        {
            seed = 1;
        }

        HostGame.Start(scene, Path.GetFullPath(dataDir), seed);
        // The first frame is on screen before the user types anything.
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(HostGame.Do(line));
        }
        // Unity saves PlayerPrefs when the application quits.
        PlayerPrefs.Save();
    }
}
