/*
 * Steers a projectile toward TargetPosition with the same time-weighted homing as
 * ProjectileMove_Homing and asks the judge after each step. After the loop, whether it hit or
 * reached the target height, it always starts the extra perform.
 */
using System.Collections;
using UnityEngine;

public class ProjectileMove_HomingAndGroundHit : ProjectileMove
{
    public override IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr)
    {
        Transform projectileTransform = attr.Player.transform;

        Vector3 target = attr.TargetPosition;
        float force = attr.Force;

        Vector3 prevPos = projectileTransform.position;

        Vector2 dir = attr.FireDir;
        float homingTime = 0f;

        while (projectileTransform.position.y > target.y)
        {
            Vector3 homingDir = target - projectileTransform.position;
            // The blend weight is deltaTime times elapsed homing time, so turning strengthens the
            // longer the projectile flies.
            dir = Vector3.Lerp(dir, homingDir, Time.deltaTime * homingTime);

            Vector2 movePos = projectileTransform.position;
            movePos += dir.normalized * force * Time.deltaTime;

            projectileTransform.position = movePos;

            homingTime += Time.deltaTime;

            Vector3 forward = projectileTransform.position - prevPos;
            forward.z = 0f;
            projectileTransform.rotation = Quaternion.LookRotation(forward);

            prevPos = projectileTransform.position;

            // 히트 판별
            if (resInfo.OnJudge.ExecuteJudge(resInfo, attr))
            {
                StartCoroutine(resInfo.OnPerform.ExecutePerform(resInfo, attr));
                // didAttack is set but not read in this move; the extra perform below runs in both
                // cases.
                didAttack = true;
                break;
            }
            else
            {
                didAttack = false;
            }

            yield return null;
        }
        
        // This move never calls OnActFinish itself.
        StartCoroutine(resInfo.OnPerform.ExtraExecutePerform(resInfo, attr));
    }
}
