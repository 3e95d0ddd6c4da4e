using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game in place of the engine: builds the scene, runs Start, sets the services going, then
/// runs frames on typed input, one line each, until the input ends. Its one argument is the game's data
/// folder (Application.persistentDataPath).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: start DATA_FOLDER   (then lines: tap NAME | key K | wait SECONDS)");
            return 2;
        }

        Directory.CreateDirectory(args[0]);
        Application.persistentDataPath = Path.GetFullPath(args[0]);

        Scene scene = Scene.Build();
        scene.Begin();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !scene.Run(line))
            {
                Console.WriteLine("unknown input: " + line + "   (tap " + string.Join("|", scene.buttons.Keys) + ", key I|O, wait SECONDS)");
            }
        }
        return 0;
    }
}
