using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Developer cheat keys: the DeveloperCheat object under the Scene_World root, keys pressed as the host's `key` does.
public class CheatTests
{
    static void EnterWorld()
    {
        GameStart.App(GameStart.PastTutorial());
        Engine.RunSeconds(3);
        Pointer.Tap(Engine.Find("Scene_Title/StartButton"));
        Engine.RunSeconds(15);
    }

    /// <summary>
    /// All keys go down in one frame, so a modifier counts as held with the key; the second frame
    /// lets the cheat act.
    /// </summary>
    static void Press(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            InputState.PressKey(key);
        }
        Engine.RunFrames(2);
    }

    [Fact]
    public void KeysAddMeatLevelUpAndMoveTenStages()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();

        Press(KeyCode.Alpha1);
        Assert.Equal(12050, UserProperty.Meat.Value);
        Press(KeyCode.L);
        Assert.Equal(2, UserProperty.AccountLevel.Value);
        Press(KeyCode.F6);
        Engine.RunSeconds(5);
        Assert.Equal(11, UserProperty.CurrentStage.Value);
    }

    // The account table holds every level the code reaches: 898 -> 899 by key 0, and level-ups stop at 999.
    [Fact]
    public void AccountLevelsReachTheTableEndAndStopAt999()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();

        Press(KeyCode.Alpha0);
        Assert.Equal(899, UserProperty.AccountLevel.Value);
        UserProperty.AccountLevel.Value = 998;
        Press(KeyCode.L);
        Assert.Equal(999, UserProperty.AccountLevel.Value);
        Press(KeyCode.L);
        // A second L at 999 leaves the level as it is.
        Assert.Equal(999, UserProperty.AccountLevel.Value);
        Engine.RunSeconds(2);
        // Reaching the table's end logs no exception.
        Assert.DoesNotContain(GameStart.Log, line => line.StartsWith("Exception"));
    }

    // The invention keys level the picked invention up to 100 (Ctrl+V also fires V: +11), Shift+V all to 90.
    [Fact]
    public void InventionKeysReachTheTableEnd()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();
        UserInventData invention = UserProperty.InventLevel[eInvent.AddAtk];

        Press(KeyCode.LeftControl, KeyCode.V);
        // Ctrl+V adds 10 and also fires V's +1, giving 11.
        Assert.Equal(11, invention.Level);
        Press(KeyCode.LeftShift, KeyCode.V);
        // From 90, Ctrl+V's +11 would pass 100; the level stops at 100.
        Press(KeyCode.LeftControl, KeyCode.V);
        Assert.Equal(100, invention.Level);
        Engine.RunSeconds(2);
        Assert.DoesNotContain(GameStart.Log, line => line.StartsWith("Exception"));
    }

    // A forced fail steps one stage back, never below the first; a forced clear one on.
    [Fact]
    public void StageCheatsStayInsideTheStages()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();

        // A forced fail at stage 1 stays on stage 1.
        Press(KeyCode.F8);
        Engine.RunSeconds(5);
        Assert.Equal(1, UserProperty.CurrentStage.Value);
        Press(KeyCode.F5);
        Engine.RunSeconds(5);
        Assert.Equal(2, UserProperty.CurrentStage.Value);
        Press(KeyCode.F8);
        Engine.RunSeconds(5);
        Assert.Equal(1, UserProperty.CurrentStage.Value);
    }

    // A modifier picks among a key's cheats (both fire where the code lets them).
    [Fact]
    public void ModifiersPickTheCheat()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();

        Press(KeyCode.LeftShift, KeyCode.Alpha3);
        // With Shift held, key 3's other cheat runs, so no candy is added.
        Assert.Equal(0, UserProperty.Candy.Value);
        Press(KeyCode.LeftControl, KeyCode.RightBracket);
        Press(KeyCode.LeftShift, KeyCode.LeftBracket);
        Assert.Equal(49UL, (ulong)UserProperty.BeastUnionCount.Value);
        Press(KeyCode.Alpha2);
        Assert.Equal(5052413130800832130d + 100, (double)UserProperty.Gold.Value);
        Press(KeyCode.M);
        Assert.True(GameHost.GameDB.IsCheatModeMutantChance);
        Assert.True(GameStart.Shows("Mutant Chance 100% 모드 : True"));
    }

    // Two beasts of a grade and the next grade's union cost make one of the next grade: grade 4 costs 8 unions of grade
    // 1..3 beasts (4 x 2 + 2 x 4 + 1 x 8 meat).
    [Fact]
    public void UnionCalculatorCountsEveryUnionToTheGrade()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();

        // The target grade is set on the component before F10 reads it.
        Engine.Find("Scene_World/DeveloperCheat").GetComponent<DeveloperCheat>().UnionCalcTargetGrade = 4;
        Press(KeyCode.F10);
        // Grade 4 takes 2 x 2 x 2 = 8 grade-1 beasts, and meat 4 x 2 + 2 x 4 + 1 x 8 = 24.
        Assert.Contains("Union to grade 4: 8 beasts of grade 1, meat 24", GameStart.Log);
        Assert.Equal(24, UnionCalculator.CalcUnionMeatCount(4));
    }

    // The equipment keys read the tables when the cheat starts: P picks the next item, I loots the picked one.
    [Fact]
    public void EquipmentKeysPickAndLootAnItem()
    {
        if (OwnProcess.Started()) return;
        EnterWorld();
        int before = UserProperty.EquipList.Count;

        Press(KeyCode.P);
        Press(KeyCode.I);
        Assert.Equal(before + 1, UserProperty.EquipList.Count);
    }
}
