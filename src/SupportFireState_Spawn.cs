/*
 * The battler stays still until it is activated. It then checks every 0.3 seconds of scaled time
 * whether any beasts have been generated and whether one has an X greater than 0. When both hold,
 * it switches to Idle; otherwise the timer restarts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
    맵에 등장했을 때의 상태
*/
public class SupportFireState_Spawn : FSMState
{
    private SupportFireBattler battler;
    private BattleBeastGenerator beastGenerator;
    private float elapsedTime;
    private float idiotTime = 0.3f;


    public SupportFireState_Spawn(SupportFireBattler _battler)
    {
        this.battler = _battler;
    }

    public override void Enter()
    {
        elapsedTime = 0;
        beastGenerator = GameHost.BattleBeastGenerator;
        battler.Animator.SetBool("IsMove", false);
    }

    public override void Doing()
    {
        if(battler.IsActivate == false)
        {
            // While the battler is inactive the timer does not advance, so the wait begins only
            // after activation.
            return;
        }

        elapsedTime = elapsedTime + Time.deltaTime;

        if (elapsedTime >= idiotTime)
        {
            if(hasBeastByEnterBattle() == false)
            {
                // Resetting the timer spaces the checks 0.3 seconds apart instead of running them
                // every frame.
                elapsedTime = 0;
                return;
            }

            if(isBeastCrossByStartCamCenterPos() == false)
            {
                elapsedTime = 0;
                return;
            }

            battler.SetCurrentState(eSupportFireBattlerState.Idle);
        }


    }

    public override void Exit()
    {
        
    }

    private bool hasBeastByEnterBattle()
    {
        List<Beast> genBeast = beastGenerator.GenerateBeasts;

        return (genBeast.Count > 0) ? true : false;
    }

    private bool isBeastCrossByStartCamCenterPos()
    {
        Beast passCamCenterBeast = 
        beastGenerator.GenerateBeasts.FirstOrDefault(beast => beast.transform.position.x > 0.0f);

        if(passCamCenterBeast == null)
        {
            return false;
        }
        
        return true;
    }

}
