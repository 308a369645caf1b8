/*
 * Runs up to AffectCount hit judges, each after an AffectPeriod wait, and starts a perform on
 * every hit. The first miss stops the rounds. The finish callback fires only when didAttack is
 * still false, and is then made a no-op.
 */
using System.Collections;
using UnityEngine;

public class ProjectileMove_StepMove : ProjectileMove {
    private bool hasNoStepMoveChance {
        get {
            return !didAttack;
        }
    }

    public override IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr) {
        var max = attr.AffectCount;

        for (int i=0; i<max; ++i) {
            yield return new WaitForSeconds(attr.AffectPeriod);

            if (resInfo.OnJudge.ExecuteJudge(resInfo, attr)) {
                didAttack = true;
                StartCoroutine(resInfo.OnPerform.ExecutePerform(resInfo, attr));
            }
            else {                
                break;
            }
        }

        if (hasNoStepMoveChance) {
            attr.OnActFinish();
            attr.OnActFinish = ()=>{};
        }
    }    
}
