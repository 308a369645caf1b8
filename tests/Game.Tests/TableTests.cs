/*
 * Checks the table data at the app's start twice: once with the shipped resources, where the beast
 * dictionary must fill and no refusal popup appear, and once with a temporary copy of those
 * resources in which one character of the Beast table is changed.
 */
using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

// At the start, GameData.ParseTables reads the encrypted tables, checks each against the Index's SHA1 and refuses
// tampered data with the game's "Invalid Game Data" popup.
public class TableTests
{
    [Fact]
    public void ShippedTablesParseAtTheStart()
    {
        // The body runs only when OwnProcess.Started() returns false.
        if (OwnProcess.Started()) return;
        GameStart.App();
        Engine.RunSeconds(2);
        Assert.Contains(1000010, GameHost.GameDB.BeastDic.Keys);
        Assert.False(GameStart.Shows("Invalid Game Data"));
    }

    [Fact]
    public void ATamperedTableIsRefused()
    {
        if (OwnProcess.Started()) return;
        // The "N" format gives 32 hex digits with no hyphens, so each run copies into a folder of
        // its own.
        string root = Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "Tables"));
        string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(root, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        string beast = Path.Combine(root, "Tables", "Beast.txt");
        char[] text = File.ReadAllText(beast).ToCharArray();
        // The swap always changes the character: 'A' becomes 'B' and anything else becomes 'A'.
        // The file needs at least 41 characters.
        text[40] = text[40] == 'A' ? 'B' : 'A';
        File.WriteAllText(beast, new string(text));

        GameStart.App(resourcesRoot: root);
        Engine.RunSeconds(2);
        Assert.True(GameStart.Shows("Invalid Game Data"));
    }
}
