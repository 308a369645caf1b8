/*
 * Moves the player each frame by FireDir times Force until its x reaches TargetPosition.x plus 8,
 * judging a hit after every step. The first step and judge come before the first yield. A hit
 * leaves finishing to the perform; otherwise the finish callback fires and is cleared.
 */
using System.Collections;
using UnityEngine;

public class ProjectileMove_XCoord : ProjectileMove {
    const float GIZMO_DISTANCE_OFFSET = 8f;
    public override IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr) {
        var tr = attr.Player.transform;
        var force = attr.Force;
        var dir = attr.FireDir;
        var velocity = new Vector2(dir.x, dir.y) * force;

        var curPos = tr.position;

        var targetPos = attr.TargetPosition;

        while(true) {
            // Only x ends the flight: with a target x of 20 it stops once x is at least 28.
            if (tr.position.x >= (targetPos.x+GIZMO_DISTANCE_OFFSET)) {
                break;
            }

            tr.position += new Vector3(velocity.x, velocity.y) * Time.deltaTime;    

            if (resInfo.OnJudge.ExecuteJudge(resInfo, attr)) {   
                didAttack = true;
                StartCoroutine(resInfo.OnPerform.ExecutePerform(resInfo, attr));
                break;
            }
            else {
                didAttack = false;
            }

            yield return null;
        }

        if (!didAttack) {
            attr.OnActFinish();
            attr.OnActFinish = ()=>{};
        }
    }
}
