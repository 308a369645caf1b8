/*
 * On entering, the battler faces left and plays the move animation. Each frame it moves at
 * ExitSpeed until IsExitTheBattle reports true, then calls ExitTheBattle.
 */
using UnityEngine;

public class SupportFireState_ExitBattle : FSMState
{
    private SupportFireBattler battler;

    public SupportFireState_ExitBattle(SupportFireBattler _battler)
    {
        this.battler = _battler;
    }

    public override void Enter()
    {
        battler.SetFaceDir(eSupportFireDir.Left);//왼쪽으로 이동할 방향을 정함
        battler.Animator.SetBool("IsMove", true);
    }

    public override void Doing()
    {
        if (battler.IsExitTheBattle() == false)
        {
            battler.Move(battler.ExitSpeed);
        }
        else
        {
            // This state never changes state itself, so ExitTheBattle is called on every Doing
            // call once the exit check passes.
            battler.ExitTheBattle();
        }
    }

    public override void Exit()
    {
        
    }
}
