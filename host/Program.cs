// The start: does the Unity player's part and no more. It sets the Resources root and persistentDataPath, loads the first
// scene "App", runs frames and delivers the commands read from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        // The first argument, if given, is the save folder; otherwise PlayerData under the current
        // directory is used, and it is created when missing.
        string dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "PlayerData");
        Directory.CreateDirectory(dataFolder);
        // Loads the assembly named Game before the engine is set up; if it cannot be found this
        // throws and the host stops before any frame runs.
        System.Reflection.Assembly.Load("Game");
        Engine.Log += Console.WriteLine;
        Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        Engine.PersistentDataPath = Path.GetFullPath(dataFolder);
        Engine.LoadFirstScene("App");
        Engine.RunFrame();

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits on spaces only and drops repeats, so "  tap  Menu/Play  0.5" gives tap,
            // Menu/Play and 0.5; an object path therefore cannot contain a space.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            // A failing command, such as a missing argument, a malformed number, an unknown key
            // name or a path with no object, prints one host line and the loop goes on.
            try
            {
                if (Run(words))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("host: " + e.Message);
            }
        }
        // Reaching end of input with the engine still running also ends in Quit.
        if (!Engine.QuitRequested)
        {
            Engine.Quit();
        }
        return 0;
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Numbers use the invariant culture, so "0.5" is read the same whatever the
                // machine's locale.
                Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "frames":
                Engine.RunFrames(int.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // A third word makes it a hold for that many seconds, e.g. "tap Menu/Play 1.5".
                if (words.Length > 2)
                {
                    Pointer.Hold(Find(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture));
                }
                else
                {
                    Pointer.Tap(Find(words[1]));
                }
                break;
            case "drag":
                Pointer.Drag(Find(words[1]), Find(words[2]));
                break;
            case "key":
                for (int i = 1; i < words.Length; i++)
                {
                    // Key names match KeyCode case-insensitively; all are pressed before the two
                    // frames run.
                    InputState.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[i], true));
                }
                Engine.RunFrames(2);
                break;
            case "pause":
                Engine.Pause(true);
                Engine.RunFrame();
                break;
            case "resume":
                Engine.Pause(false);
                Engine.RunFrame();
                break;
            case "show":
                // With a path only that object is dumped, otherwise each root in turn.
                foreach (GameObject root in words.Length > 1 ? new[] { Find(words[1]) } : Engine.Roots.ToArray())
                {
                    foreach (string row in Engine.Dump(root))
                    {
                        Console.WriteLine(row);
                    }
                }
                break;
            case "quit":
                Engine.Quit();
                return true;
            default:
                Console.WriteLine("host: unknown command " + words[0]);
                break;
        }
        return false;
    }

    static GameObject Find(string path)
    {
        GameObject target = Engine.Find(path);
        if (target == null)
        {
            throw new ArgumentException("no active object at " + path);
        }
        return target;
    }
}
