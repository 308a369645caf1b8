/*
 * Wraps one owned equipment item: its ID, level and place, with the grade decoded from the ID once
 * and cached. Kind also comes from digits of the ID, but role is looked up in
 * GameHost.GameDB.EquipItemDic on each access. Static helpers compare two items by kind and role,
 * or by grade, or pick the better item, ranking by grade first and level second.
 */
using UnityEngine;

public class EquipData
{
    public int  ID;         //정적 데이터
    public int  Level;      //착용 중인 레벨
    public int  Place;

    public EquipData(int id, int level, int place)
    {
        ID = id;
        Level = level;
        Place = place;
        // The grade is derived once here because ID is a public field, so changing ID later leaves
        // the grade stale.
        grade = GetGrade(id);
    }

    public eBeastRole Role
    {
        get { return GameHost.GameDB.EquipItemDic[ID].Role; }
    }

    public int Grade
    {
        get { return grade; }
    }

    public bool IsMaxGrade()
    {
        // The code treats grade 5 as the top grade.
        return grade == 5;
    }

    public static int GetGrade(int id)
    {
        // Strips the 1900000 offset and keeps the ten-thousands digits. For example, 1950312 gives
        // 50312, and 50312 / 10000 = 5.
        return (id % 1900000) / 10000;
    }

    public static int GetKind(int id)
    {
        // Uses the same remainder but keeps the hundreds digits. For example, 50312 % 10000 = 312,
        // and 312 / 100 = 3.
        return (id % 1900000) % 10000 / 100;
    }

    public static bool IsSameKind(EquipData itemA, EquipData itemB)
    {
        int kindA = GetKind(itemA.ID);
        int kindB = GetKind(itemB.ID);
        return kindA == kindB && itemA.Role == itemB.Role;
    }

    public static bool IsSameGrade(EquipData itemA, EquipData itemB)
    {
        int gradeA = itemA.grade;
        int gradeB = itemB.grade;
        return gradeA == gradeB;
    }

    public static eBeastRole GetRole(int id)
    {
        return GameHost.GameDB.EquipItemDic[id].Role;
    }
   
    public static EquipData GetBetterItem(EquipData itemA, EquipData itemB)
    {
        if (itemA.grade == itemB.grade)
        {
            // When grade and level are both equal, itemA is returned, so ties favour the first
            // argument.
            if (itemA.Level == itemB.Level)
                return itemA;

            if (itemA.Level > itemB.Level)
                return itemA;

            return itemB;
        }
        else
        {
            if (itemA.grade > itemB.grade)
                return itemA;

            return itemB;
        }
    }
    private int grade;
}
