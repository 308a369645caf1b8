/*
 * On every call this judge clears troops and bursts props in the range ahead of the projectile,
 * then hits once its x reaches TargetPosition's x. The clearing runs whether or not the judge
 * reports a hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileJudge_TargetPositionXWithTroop : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        float currentPos = attr.Player.transform.position.x;
        float targetPos = attr.TargetPosition.x;

        // The Left pivot builds the range from the projectile's current x with AffectRange.
        RangeXInfo fireRangeInfo = getRangeXInfo(attr);
        // Troops are destroyed before the position test, so they are removed even on the frame the
        // hit is reported.
        destroyTroopInRange(attr, fireRangeInfo);
        // Props in the same range are burst through GameHost.
        GameHost.BurstProbInRange(fireRangeInfo, false, true);

        if (currentPos >= targetPos)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private RangeXInfo getRangeXInfo(ProjectileAttr attr)
    {
        Vector3 currentPos = attr.Player.transform.position;

        RangeXInfo fireRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, currentPos.x, attr.AffectRange);
        return fireRangeInfo;
    }

    private void destroyTroopInRange(ProjectileAttr attr, RangeXInfo rangeInfo)
    {
        // Each troop the generator finds is destroyed, whatever its role; a null result destroys
        // nothing.
        List<Troop> troops = GameHost.BattleTroopGenerator.FindTroopsInRange(rangeInfo.StartX, rangeInfo.EndX);

        if (troops != null)
        {
            for (int i = 0; i < troops.Count; i++)
            {
                Troop troop = troops[i];
                GameHost.DestroyTroop(troop);
            }
        }
    }
}
