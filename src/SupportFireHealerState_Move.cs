/*
 * Each frame, the healer builds a detect range at its own X and switches to DoAct only when a
 * wreck is in range and at least one beast is alive. Otherwise it sets the move animation, faces
 * right if a live beast exists or left if none does, and moves at MoveSpeed.
 */
using UnityEngine;

public class SupportFireHealerState_Move : FSMState
{
    private SupportFireBattler battler;
    private BattleWreckGenerator wreckGen;
    private BattleBeastFinder beastFinder;

    public SupportFireHealerState_Move(SupportFireBattler _battler)
    {
        this.battler = _battler;
    }

    public override void Enter()
    {
        // These references are fetched on Enter rather than in the constructor, so Doing depends
        // on Enter having run first.
        wreckGen = GameHost.BattleWreckGenerator;
        beastFinder = GameHost.BattleBeastGenerator.Finder;
    }

    public override void Doing()
    {
        // The range uses RangeCreator with a right pivot and ActDetectRange, rather than
        // MakeActDetectRangeInfo as the attacker does.
        RangeXInfo actScanRange
            = RangeCreator.GetRangeX(eRangePivot.Right, battler.transform.position.x, battler.ActDetectRange);

        // Both conditions must hold, so with no live beast the healer keeps moving left even when
        // a wreck is in range.
        if (wreckGen.IsWreckInRange(actScanRange.StartX, actScanRange.EndX) &&
            beastFinder.FindAliveBeast != null)
        {
            battler.SetCurrentState(eSupportFireBattlerState.DoAct);
        }
        else
        {
            //애니메이션 설정
            battler.Animator.SetBool("IsMove", true);
            
            //이동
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
