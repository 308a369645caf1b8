/*
 * The healer waits two seconds of scaled time, then always switches to Move. The wreck check is
 * left to the Move state.
 */
using UnityEngine;

public class SupportFireHealerState_Idle : FSMState
{
    private SupportFireBattler battler;

    private float elapsedTime;
    private float idiotTime = 2.0f;


    public SupportFireHealerState_Idle(SupportFireBattler _battler)
    {
        this.battler = _battler;
    }

    public override void Enter()
    {
        elapsedTime = 0;
    }
    public override void Doing()
    {
        elapsedTime = elapsedTime + Time.deltaTime;

        // No range check happens here, unlike the attacker's Idle state.
        if (elapsedTime >= idiotTime)
        {
            battler.SetCurrentState(eSupportFireBattlerState.Move);
        }

    }

    public override void Exit()
    {
        
    }
}
