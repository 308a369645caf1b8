/*
 * On every call this judge destroys flying troops in the x range around the projectile, then hits
 * when a wreck is in that range or the projectile has dropped below lane C. The wreck test comes
 * first, so a wreck in range gives a hit at any height.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileJudge_WreckOrGround : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        RangeXInfo fireRangeInfo = getRangeXInfo(attr);
        // The troop clearing runs before both tests, so it takes effect even when the call reports
        // no hit.
        destroyFlyTroopInRange(attr, fireRangeInfo);

        if (isWreckInRange(fireRangeInfo) == true)
        {
            return true;
        }

        if (isGround(attr, fireRangeInfo) == true)
        {
            return true;
        }

        return false;
    }

    private RangeXInfo getRangeXInfo(ProjectileAttr attr)
    {
        Vector3 currentPos = attr.Player.transform.position;

        // The range uses the Center pivot, the projectile's current x and AffectRange.
        RangeXInfo fireRangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, currentPos.x, attr.AffectRange);
        return fireRangeInfo;
    }

    private void destroyFlyTroopInRange(ProjectileAttr attr, RangeXInfo rangeInfo)
    {
        List<Troop> troops = GameHost.BattleTroopGenerator.FindTroopsInRange(rangeInfo.StartX, rangeInfo.EndX);
        if (troops != null)
        {
            for (int i = 0; i < troops.Count; i++)
            {
                Troop troop = troops[i];

                // Only troops whose IsGroundRole is false are destroyed; ground troops in range
                // survive.
                if (troop.IsGroundRole == false)
                {
                    GameHost.DestroyTroop(troop);
                }
            }
        }
    } // End of destroyFlyTroopInRange

    private bool isWreckInRange(RangeXInfo rangeInfo)
    {
        if (GameHost.BattleWreckGenerator.IsWreckInRange(rangeInfo.StartX, rangeInfo.EndX) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the projectile's height is compared; rangeInfo is not read here.
    /// </summary>
    private bool isGround(ProjectileAttr attr, RangeXInfo rangeInfo)
    {
        float currentPos_Y = attr.Player.transform.position.y;
        float targetPos_Y = GameHost.BattleLaneHandler[eTroopLane.LaneC].y;

        // The test is strict, so a projectile exactly at lane C's y is not on the ground yet.
        if (currentPos_Y < targetPos_Y)
        {
            return true;
        }

        return false;
    }
}
