/*
 * Counts a hit only when the projectile's current position lies strictly inside a found beast's 2D
 * collider bounds.
 */
using UnityEngine;

public class ProjectileJudge_InBeastCollider : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        Vector3 currentPos = attr.Player.transform.position;

        // The x range only narrows the candidate beasts; the bounds test below decides the hit.
        RangeXInfo fireRangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, currentPos.x, attr.AffectRange);
        var beasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(fireRangeInfo.StartX, fireRangeInfo.EndX);

        if (beasts != null)
        {
            // The first beast whose bounds contain the point ends the search; points exactly on an
            // edge do not count.
            foreach (Beast one in beasts)
            {
                // x에 대한 조건
                if (one.Coll2D.bounds.min.x < currentPos.x && currentPos.x < one.Coll2D.bounds.max.x)
                {
                    // y에 대한 조건
                    if (one.Coll2D.bounds.min.y < currentPos.y && currentPos.y < one.Coll2D.bounds.max.y)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}
