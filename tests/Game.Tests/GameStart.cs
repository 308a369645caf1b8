using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the host does: a fresh engine, the Resources root, a new persistentDataPath, first scene "App".
public static class GameStart
{
    public static readonly List<string> Log = new List<string>();

    static GameStart()
    {
        Engine.Log += line => Log.Add(line);
    }

    public static string NewEngine(string dataFolder = null)
    {
        Engine.Reset();
        Log.Clear();
        UnityEngine.Random.InitState(0);
        Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataFolder);
        Engine.PersistentDataPath = dataFolder;
        return dataFolder;
    }

    public static void App(string dataFolder = null)
    {
        NewEngine(dataFolder);
        Engine.LoadFirstScene("App");
        Engine.RunFrame();
    }
}
