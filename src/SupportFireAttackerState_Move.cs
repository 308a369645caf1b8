/*
 * Each frame, the attacker rebuilds its detect range and switches to DoAct when a wreck is inside
 * it. Otherwise it faces right if any live beast exists, faces left if none does, and moves at
 * MoveSpeed.
 */
using UnityEngine;

public class SupportFireAttackerState_Move : FSMState
{
    private SupportFireBattler battler;
    private BattleWreckGenerator wreckGen;

    public SupportFireAttackerState_Move(SupportFireBattler _battler)
    {
        this.battler = _battler;
        this.wreckGen = GameHost.BattleWreckGenerator;
    }

    public override void Enter()
    {
        battler.Animator.SetBool("IsMove", true);
    }

    public override void Doing()
    {
        // The range is built again each frame because the battler's position changes as it moves.
        RangeXInfo actScanRange = battler.MakeActDetectRangeInfo();
        if (wreckGen.IsWreckInRange(actScanRange.StartX, actScanRange.EndX))
        {
            battler.SetCurrentState(eSupportFireBattlerState.DoAct);
        }
        else
        {
            move();
        }
    }

    public override void Exit()
    {
        
    }


    //===========================================
    //	UTILITY
    //===========================================

    private void move()
    {
        setMoveDir();
        battler.Move(battler.MoveSpeed);
    }


    private void setMoveDir()
    {
        Beast r = GameHost.BattleBeastGenerator.Finder.FindAliveBeast;

        // With no live beast the attacker turns left; it faces right whenever at least one beast
        // is alive.
        if (r == null)
        {
            battler.SetFaceDir(eSupportFireDir.Left);
        }
        else
        {
            battler.SetFaceDir(eSupportFireDir.Right);
        }
    }

}
