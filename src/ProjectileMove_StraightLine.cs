/*
 * Moves the player's transform each frame by FireDir times Force in the XY plane until it is
 * within LimitMagnitude of TargetPosition, judging a hit after every step. A hit starts the
 * perform and leaves finishing to it; otherwise the finish callback fires here and is cleared.
 */
using System.Collections;
using UnityEngine;

public class ProjectileMove_StraightLine : ProjectileMove {
    public override IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr) {
        var tr = attr.Player.transform;
        var force = attr.Force;
        var dir = attr.FireDir;
        var velocity = new Vector3(dir.x, dir.y, 0) * force;

        var limitMagnitude = attr.LimitMagnitude;

        var curPos = tr.position;

        var targetPos = attr.TargetPosition;
        var mag = (curPos-targetPos).magnitude;

        var isAttack = false;
        // If the start is already within LimitMagnitude, no frame runs and the finish fires at
        // once.
        while(mag > limitMagnitude) {
            yield return null;

            tr.position += velocity * Time.deltaTime;    

            mag = (tr.position-targetPos).magnitude;    

            if (resInfo.OnJudge.ExecuteJudge(resInfo, attr)) {          
                isAttack = true;
                StartCoroutine(resInfo.OnPerform.ExecutePerform(resInfo, attr));
                break;
            }
            else {
                isAttack = false;
            }
        }

        if (!isAttack) {
            attr.OnActFinish();
            attr.OnActFinish = ()=>{};
        }
    }
}
