/*
 * On every call this judge bursts props and troops in the range ahead of the projectile, then hits
 * when a wreck lies in that same range.
 */
using UnityEngine;

public class ProjectileJudge_TargetWreckWithGroundTroop : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        RangeXInfo fireRangeInfo = getRangeXInfo(attr);
        // Props and troops are burst before the wreck test, so they are hit even on frames that
        // miss.
        GameHost.BurstProbInRange(fireRangeInfo, false, true);
        GameHost.BurstTroopInRange(fireRangeInfo, true, false, true);
        bool wreckIsInRange = isWreckInRange(fireRangeInfo);

        return wreckIsInRange;
    }

    private RangeXInfo getRangeXInfo(ProjectileAttr attr)
    {
        Vector3 currentPos = attr.Player.transform.position;

        // The Left pivot range is built from the current x with AffectRange and a Margin of 0 and
        // 2.
        RangeXInfo fireRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, currentPos.x, attr.AffectRange,
            new Margin(0f, 2f));

        return fireRangeInfo;
    }

    private bool isWreckInRange(RangeXInfo rangeInfo)
    {
        if (GameHost.BattleWreckGenerator.IsWreckInRange(rangeInfo.StartX, rangeInfo.EndX) == true)
        {
            return true;
        }

        return false;
    }
}
