/*
 * Asks the judge once without moving; it runs the perform on a hit, and otherwise calls the finish
 * callback once and empties it.
 */
using System.Collections;
using UnityEngine;

public class ProjectileMove_NoMove : ProjectileMove
{
    public override IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr)
    {
        // The flag is reset first, so a hit from an earlier run cannot skip the finish callback.
        didAttack = false;
        if (resInfo.OnJudge.ExecuteJudge(resInfo, attr))
        {
            StartCoroutine(resInfo.OnPerform.ExecutePerform(resInfo, attr));
            didAttack = true;
        }

        if (didAttack == false)
        {
            attr.OnActFinish();
            attr.OnActFinish = () => { };
        }

        // The coroutine ends on its first step.
        yield break;
	}
}
