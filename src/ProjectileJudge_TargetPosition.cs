/*
 * Hits when the projectile is closer to TargetPosition than LimitMagnitude plus half a unit.
 */
using UnityEngine;

public class ProjectileJudge_TargetPosition : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        Vector3 currentPos = attr.Player.transform.position;
        Vector3 targetPos = attr.TargetPosition;

        float dis = (currentPos - targetPos).magnitude;

        // With a LimitMagnitude of 1 the threshold is 1.5, so a distance of 1.4 hits and 1.5 does
        // not.
        float judgeMagnitude = attr.LimitMagnitude + 0.5f;
        if (dis < judgeMagnitude)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
