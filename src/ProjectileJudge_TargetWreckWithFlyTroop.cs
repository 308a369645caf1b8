/*
 * On every call this judge destroys the non-ground troops in the x range around the projectile,
 * then hits when any wreck lies in that same range. The destroying happens before the wreck test
 * and regardless of its result.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileJudge_TargetWreckWithFlyTroop : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        // The range is built from the Center pivot, the projectile's current x and AffectRange.
        RangeXInfo fireRangeInfo = getRangeXInfo(attr);
        // Troops are cleared first, so flying troops in the range are destroyed even on frames
        // that miss.
        destroyTroopInRange(attr, fireRangeInfo);
        bool wreckIsInRange = isWreckInRange(fireRangeInfo);

        return wreckIsInRange;
    }

    private RangeXInfo getRangeXInfo(ProjectileAttr attr)
    {
        Vector3 currentPos = attr.Player.transform.position;

        RangeXInfo fireRangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, currentPos.x, attr.AffectRange);
        return fireRangeInfo;
    }

    private void destroyTroopInRange(ProjectileAttr attr, RangeXInfo rangeInfo)
    {
        List<Troop> troops = GameHost.BattleTroopGenerator.FindTroopsInRange(rangeInfo.StartX, rangeInfo.EndX);
        if (troops != null)
        {
            for (int i = 0; i < troops.Count; i++)
            {
                Troop troop = troops[i];

                // Only troops whose IsGroundRole is false are destroyed; ground troops in range
                // are left alone.
                if (troop.IsGroundRole == false)
                {
                    GameHost.DestroyTroop(troop);
                }
            }
        }
    }

    /// <summary>
    /// Returns the generator's own answer for the same range.
    /// </summary>
    private bool isWreckInRange(RangeXInfo rangeInfo)
    {
        if (GameHost.BattleWreckGenerator.IsWreckInRange(rangeInfo.StartX, rangeInfo.EndX) == true)
        {
            return true;
        }

        return false;
    }
}
