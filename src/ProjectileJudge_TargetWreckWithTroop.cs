/*
 * Hits once the projectile's x reaches or passes TargetPosition's x; despite the troop in its
 * name, it checks nothing else.
 */
using UnityEngine;

public class ProjectileJudge_TargetWreckWithTroop : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        float currentPos = attr.Player.transform.position.x;
        float targetPos = attr.TargetPosition.x;

        if (currentPos >= targetPos)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
