/*
 * Drives a projectile in a straight line at constant velocity until its x passes 8 units beyond
 * the target's x. Troops and props between the owner and the target are collected once into queues
 * before the flight, and each frame those queues go to the perform's extra handlers before the
 * judge is asked. A judge hit starts the main perform and ends the flight; otherwise the finish
 * callback runs once after the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileMove_RightSideMoveWithTroopJudge : ProjectileMove
{
    private const float DESTINATION_OFFSET_X = 8f; // 화면의 오른족의 가장 끝

    public override IEnumerator ExecuteMove(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr)
    {
        ProjectileJudge kProjectileJudge = kProjectileResource.OnJudge;
        ProjectilePerform kProjectilePerform = kProjectileResource.OnPerform;


        Transform kProjectileTransform = kProjectileAttr.Player.transform;

        float fPower = kProjectileAttr.Force;
        Vector3 kTargetPosition = kProjectileAttr.TargetPosition;
        Vector2 kDirection = kProjectileAttr.FireDir;

        // Velocity is fixed for the whole flight: FireDir scaled by Force, with no gravity or
        // homing.
        Vector3 kVelocity = new Vector3(kDirection.x, kDirection.y, 0f) * fPower;

        //목적지
        float fOrginX = kProjectileTransform.position.x;
        // For example, a target at x 5 makes the flight end once the projectile's x reaches 13.
        float fTargetPosition_X = kTargetPosition.x + DESTINATION_OFFSET_X;
        
        
        // The queues are filled before the loop and the same instances are passed every frame;
        // troops or props entering the range later are not added.
        Queue<Troop> kTroops = FindTroopsInRange(kProjectileAttr);
        Queue<Prob> kProbs = FindProbsInRange(kProjectileAttr);

        // The loop exits only when x reaches the end point or the judge hits, so it relies on
        // FireDir moving the projectile toward larger x.
        while (fOrginX < fTargetPosition_X)
        {
            kProjectileTransform.position = kProjectileTransform.position + kVelocity * Time.deltaTime;
            // Props are handled before troops on each frame, and both handlers run before the
            // judge.
            kProjectilePerform.ExtraExecutePerformToProb(kProjectileResource, kProjectileAttr, kProbs);
            kProjectilePerform.ExtraExecutePerformToTroop(kProjectileResource, kProjectileAttr, kTroops);


            // The x is read after the move so the loop test uses the updated position.
            fOrginX = kProjectileTransform.position.x;

            if (kProjectileJudge.ExecuteJudge(kProjectileResource, kProjectileAttr))
            {
                didAttack = true;
                StartCoroutine(kProjectilePerform.ExecutePerform(kProjectileResource, kProjectileAttr));
                break;
            }

            // Reset on each miss so the flag reflects only the final frame before the loop ends.
            didAttack = false;
            yield return null;
        }

        if (didAttack == false)
        {
            kProjectileAttr.OnActFinish();
            // The callback is replaced with an empty one so it cannot fire twice.
            kProjectileAttr.OnActFinish = () => { };
        }
    }


    private Queue<Troop> FindTroopsInRange(ProjectileAttr kProjectileAttr)
    {
        // The range spans from the owner's x, not the projectile's, to the target's x.
        float fOrginX = kProjectileAttr.Owner.transform.position.x;

        float fTargetPosition_X = kProjectileAttr.TargetPosition.x;
        // For example, an owner at x -2 and a target at 5 give a distance of 7 passed with the
        // Right pivot.
        float fDistance = fTargetPosition_X - fOrginX;

        RangeXInfo kRangeX = RangeCreator.GetRangeX(eRangePivot.Right, fOrginX, fDistance);
        List<Troop> kFindTroops = GameHost.BattleTroopGenerator.FindTroopsInRange(kRangeX.StartX, kRangeX.EndX);


        Queue<Troop> kResultTroops = new Queue<Troop>();
        // A null result leaves the queue empty, and found troops are queued in the order the
        // generator returned them.
        if (kFindTroops != null)
        {
            int iTroopCount = kFindTroops.Count;
            Troop kTroop = null;

            for (int i = 0; i < iTroopCount; i++)
            {
                kTroop = kFindTroops[i];
                kResultTroops.Enqueue(kTroop);
            }
        }


        return kResultTroops;
    }


    private Queue<Prob> FindProbsInRange(ProjectileAttr kProjectileAttr)
    {
        // Built the same way as the troop range, from the owner's x to the target's x with the
        // Right pivot.
        float fOrginX = kProjectileAttr.Owner.transform.position.x;

        float fTargetPosition_X = kProjectileAttr.TargetPosition.x;
        float fDistance = fTargetPosition_X - fOrginX;

        RangeXInfo kRangeX = RangeCreator.GetRangeX(eRangePivot.Right, fOrginX, fDistance);
        Prob[] kFindProbs = GameHost.BattleProbGenerator.FindProbInRange(kRangeX.StartX, kRangeX.EndX);


        Queue<Prob> kResultProbs = new Queue<Prob>();
        // A null result leaves the queue empty, and props are queued in array order.
        if (kFindProbs != null)
        {
            int iProbCount = kFindProbs.Length;
            Prob kProb = null;

            for (int i = 0; i < iProbCount; i++)
            {
                kProb = kFindProbs[i];
                kResultProbs.Enqueue(kProb);
            }
        }


        return kResultProbs;
    }
}
