/*
 * Counts a hit whenever the beast finder returns any collection for the x range around the
 * projectile.
 */
using UnityEngine;

public class ProjectileJudge_CollisionBeast : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        Vector3 currentPos = attr.Player.transform.position;

        // The range comes from the Center pivot, the projectile's current x and AffectRange.
        RangeXInfo fireRangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, currentPos.x, attr.AffectRange);
        var beasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(fireRangeInfo.StartX, fireRangeInfo.EndX);

        // Only null means no hit; a non-null result counts as a hit whatever its count.
        if (beasts != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
