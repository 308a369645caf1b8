/*
 * Decides what cooking two items produces and picks random items from the game DB. The result ID
 * depends on whether the two items are the same kind, share a role or neither, each with a small
 * chance to step up a grade. The level is the better item's level plus a bonus from the worse
 * item, and cook time depends only on the better item's grade. Every random pick builds an allow
 * list from GameDB.EquipItemDic and hands it to randomPickEquipItem for a draw weighted by
 * DropChance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class UIEquipCooker
{
    private static int itemMaxLevel { get { return GameHost.GameDB.EquipItemMaxLevel; } }

    /// <summary>
    /// A generated ID missing from the DB falls back to the better item's ID. The result is created
    /// at Place 800.
    /// </summary>
    public static EquipData GetCookedItem(EquipData plateA, EquipData plateB)
    {
        var db = GameHost.GameDB.EquipItemDic;
        EquipData betterItem = EquipData.GetBetterItem(plateA, plateB);
        int id = getCookedItemID(plateA, plateB);
        int lv = getCookedItemLevel(plateA, plateB);
        if (!db.ContainsKey(id))
            id = betterItem.ID;
        EquipData item = new EquipData(id, lv, 800);
        return item;
    }

    public static float GetCookTime(EquipData plateA, EquipData plateB)
    {
        EquipData betterItem = EquipData.GetBetterItem(plateA, plateB);
        int betterItemGrade = betterItem.Grade;
        // Grades below 2 fall through to the 10 case.
        if (betterItemGrade == 5)
            return 59.9f;
        if (betterItemGrade == 4)
            return 40;
        if (betterItemGrade == 3)
            return 30;
        if (betterItemGrade == 2)
            return 20;
        else
            return 10f;
    }

    private static int getCookedItemID(EquipData plateA, EquipData plateB)
    {
        EquipData betterItem = EquipData.GetBetterItem(plateA, plateB);
        int betterItemGrade = betterItem.Grade;
        eBeastRole role = plateA.Role;

        // Same kind: a 5% chance, only below grade 5, to return the better ID offset by 10000;
        // otherwise the better ID itself. Same role: a 17.5% chance to also allow one grade higher
        // within that role. Otherwise any role at the better grade, with the same 17.5% upgrade
        // chance.
        if (EquipData.IsSameKind(plateA, plateB))
        {
            if (EquipData.GetGrade(betterItem.ID) < 5 && UnityEngine.Random.value < 0.05f)
                return betterItem.ID + 10000;
            return betterItem.ID;
        }
        else if (plateA.Role == plateB.Role)
        {
            bool chanceToUpgrade = (UnityEngine.Random.value < 0.175f) ? true : false;
            return selectRandomEquipItemFromSameRole(role, betterItemGrade, chanceToUpgrade);
        }
        else
        {
            bool chanceToUpgrade = (UnityEngine.Random.value < 0.175f) ? true : false;
            return selectRandomEquipItemFromGrade(betterItemGrade, chanceToUpgrade);
        }
    }

    /// <summary>
    /// The bonus is the worse level divided by 1 for equal grades or by 4 per grade of difference,
    /// plus 80% of the worse grade rounded down, plus 1 if the worse item is at max level. The
    /// bonus is at least 1, and the total is capped at max level. E.g. better item grade 3 level 5,
    /// worse item grade 1 level 8: 8/8 + 0 + 0 = 1, giving level 6.
    /// </summary>
    private static int getCookedItemLevel(EquipData plateA, EquipData plateB)
    {
        EquipData betterItem = EquipData.GetBetterItem(plateA, plateB);
        EquipData worseItem = (plateA == betterItem) ? plateB : plateA;

        int betterLv = betterItem.Level;
        int worseLv = worseItem.Level;
        int lv = 0;
        int gradeDiff = betterItem.Grade - worseItem.Grade;
        int lvDiv = (gradeDiff == 0) ? 1 : gradeDiff * 4;
        int worseItemGerdeApply = (int)(worseItem.Grade * 0.8);
        int perfectCookApply = (worseItem.Level == itemMaxLevel) ? 1 : 0;

        int newItemLvApply = worseLv / lvDiv + worseItemGerdeApply + perfectCookApply;
        newItemLvApply = Mathf.Max(1, newItemLvApply);
        lv = betterLv + newItemLvApply;
        lv = Mathf.Min(lv, itemMaxLevel);
        return lv;
    }

    public static int GetAllRandomEquipItem()
    {
        // A random item allowed by the player's cleared stage, with no exclusions.
        return selectRandomEquipItem(-1, -1);
    }


    public static int GetAllRandomEquipItemIgnoreStage()
    {
        // Weighted pick over every DB item, regardless of stage.
        var db = GameHost.GameDB.EquipItemDic;
        var allowList = new List<int>(db.Keys);
        return randomPickEquipItem(allowList);
    }

    public static int GetAllRandomEquipItemIgnoreStage(int minGrade)
    {
        // Same pick, restricted to grade minGrade or higher.
        var db = GameHost.GameDB.EquipItemDic;
        var allowList = new List<int>();
        foreach (var item in db)
        {
            if (EquipData.GetGrade(item.Key) < minGrade)
                continue;
            allowList.Add(item.Key);
        }
        return randomPickEquipItem(allowList);
    }

    public static int GetEquipItemByRole(eBeastRole role)
    {
        var db = GameHost.GameDB.EquipItemDic;
        var allowList = new List<int>();
        foreach (var item in db)
        {
            if (item.Value.Role != role)
                continue;
            allowList.Add(item.Key);
        }
        return randomPickEquipItem(allowList);
    }

    //-1 is exceptor
    private static int selectRandomEquipItem(int exceptA = -1, int exceptB = -1)
    {
        // Leaves out items passed as exceptA or exceptB, and any item whose LootableStage is not
        // below the highest cleared stage.
        long clearStage = UserProperty.MaxClearStage.Value;
        var db = GameHost.GameDB.EquipItemDic;
        var allowList = new List<int>();
        foreach (var item in db)
        {
            if (item.Key == exceptA || item.Key == exceptB)
                continue;
            if (item.Value.LootableStage >= clearStage)
                continue;

            allowList.Add(item.Key);
        }
        return randomPickEquipItem(allowList);
    }

    private static int selectRandomEquipItemFromSameRole(eBeastRole role, int grade, bool chanceToUpgrade)
    {
        var db = GameHost.GameDB.EquipItemDic;
        var allowList = new List<int>();
        foreach (var item in db)
        {
            if (item.Value.Role != role)
                continue;

            if (chanceToUpgrade)
            {
                // With the upgrade chance, both grade and grade + 1 qualify; without it, only the
                // exact grade.
                int gradeDiff = EquipData.GetGrade(item.Key) - grade;
                if (gradeDiff > 1 || gradeDiff < 0)
                    continue;
            }
            else if (EquipData.GetGrade(item.Key) != grade)
                continue;

            allowList.Add(item.Key);
        }
        return randomPickEquipItem(allowList);
    }

    private static int selectRandomEquipItemFromGrade(int grade, bool chanceToUpgrade)
    {
        var db = GameHost.GameDB.EquipItemDic;
        var allowList = new List<int>();
        foreach (var item in db)
        {
            if (chanceToUpgrade)
            {
                int gradeDiff = EquipData.GetGrade(item.Key) - grade;
                if (gradeDiff > 1 || gradeDiff < 0)
                    continue;
            }
            else if (EquipData.GetGrade(item.Key) != grade)
                continue;

            allowList.Add(item.Key);
        }
        return randomPickEquipItem(allowList);
    }

    /// <summary>
    /// Reseeds Unity's shared random state from the clock and shuffles the list (Fisher–Yates). It
    /// then draws a number between 0 and GetChanceSumEquipItem's total and returns the first ID
    /// whose running total of rounded DropChance reaches it. E.g. chances 3, 5, 2 with a draw of
    /// 4.2 give totals 3, then 8, so the second ID wins. Returns -1 if no total reaches the draw,
    /// as with an empty list.
    /// </summary>
    private static int randomPickEquipItem(List<int> allowList)
    {
        var db = GameHost.GameDB.EquipItemDic;
        UnityEngine.Random.InitState((int)DateTime.UtcNow.Ticks);
        for (int n = allowList.Count - 1; n > 0; n--)
        {
            int k = UnityEngine.Random.Range(0, n + 1);
            int tmp = allowList[n];
            allowList[n] = allowList[k];
            allowList[k] = tmp;
        }
        float sum = GameHost.GameDB.GetChanceSumEquipItem(allowList);
        float rnd = UnityEngine.Random.value * sum;
        int chance = 0;
        for (int i = 0; i < allowList.Count; i++)
        {
            int id = allowList[i];
            chance += Mathf.RoundToInt(db[id].DropChance);
            if (rnd <= chance)
            {
                return id;
            }
        }
        return -1;
    }
}
