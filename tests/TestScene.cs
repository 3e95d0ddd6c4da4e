using System;
using System.IO;
using System.Reflection;
using SA.IOSNative.iCloud;
using UnityEngine;
using Xunit;

// The tests share static state (Collector, the stand-ins, the data folder): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game for each test: empty stand-ins and Collector, new data and cloud folders, and the scene
/// that the start builds.
/// </summary>
public static class TestScene
{
    /// <summary>With keepFolders, a new start on the data and cloud folders of the last one.</summary>
    public static Scene Build(bool keepFolders = false)
    {
        EngineLoop.Reset();
        foreach (FieldInfo field in typeof(Collector).GetFields()) field.SetValue(null, null);
        if (!keepFolders)
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("game-data").FullName;
            iCloudManager.storePath = Path.Combine(Directory.CreateTempSubdirectory("game-cloud").FullName, "keyvalue.txt");
        }
        return Scene.Build();
    }

    /// <summary>Built, started as the start starts it, and run until the services have answered.</summary>
    public static Scene Start(bool keepFolders = false)
    {
        Scene scene = Build(keepFolders);
        scene.Begin();
        EngineLoop.Run(0.1f);
        return scene;
    }

    /// <summary>What the action writes to standard output.</summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static string SavePath { get { return Application.persistentDataPath + "/f_00916s.dat"; } }
    public static string BackupPath { get { return Application.persistentDataPath + "/f_00916b.dat"; } }
}
