using System.Linq;
using UnityEngine;

public static class UnionCalculator
{
    // Two beasts of one grade union into one of the next grade, each union costing meat.
    public static long CalcUnionMeatCount(int targetGrade)
    {
        GameData db = GameHost.GameDB;
        int firstGrade = db.BeastDic.Values.Min(beast => beast.Grade);
        long beastCount = 1;
        long meat = 0;

        for (int grade = firstGrade; grade < targetGrade; grade++)
        {
            int beastID = db.BeastDic.Where(pair => pair.Value.Grade == grade).Min(pair => pair.Key);
            meat = meat * 2 + db.GetBeastUnionCost(beastID);
            beastCount *= 2;
        }

        Debug.Log(string.Format("Union to grade {0}: {1} beasts of grade {2}, meat {3:#,##0}", targetGrade, beastCount, firstGrade, meat));
        return meat;
    }
}
