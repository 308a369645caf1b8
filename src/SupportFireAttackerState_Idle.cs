/*
 * The attacker waits two seconds of scaled time, then checks once for a wreck in its detect range.
 * It switches to DoAct if a wreck is found and to Move if not.
 */
using UnityEngine;

public class SupportFireAttackerState_Idle : FSMState
{
    private SupportFireBattler battler;
    private BattleWreckGenerator wreckGen;

    private float elapsedTime;
    /// <summary>
    /// Wait length in seconds before the range check.
    /// </summary>
    private float idiotTime = 2.0f;


    public SupportFireAttackerState_Idle(SupportFireBattler _battler)
    {
        this.battler = _battler;
        this.wreckGen = GameHost.BattleWreckGenerator;
    }

    public override void Enter()
    {
        elapsedTime = 0;
    }
    public override void Doing()
    {
        // Time.deltaTime is scaled, so a timeScale of 0 stops the wait.
        elapsedTime = elapsedTime + Time.deltaTime;

        // The state is left on the first frame the wait completes, whichever way the range check
        // goes.
        if (elapsedTime >= idiotTime)
        {
            RangeXInfo actScanRange = battler.MakeActDetectRangeInfo();
            if (wreckGen.IsWreckInRange(actScanRange.StartX, actScanRange.EndX))
            {
                battler.SetCurrentState(eSupportFireBattlerState.DoAct);
            }
            else
            {
                battler.SetCurrentState(eSupportFireBattlerState.Move);
            }
        }
    }

    public override void Exit()
    {
        
    }
}
