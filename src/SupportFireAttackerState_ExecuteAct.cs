/*
 * On entering, this state binds the battler's ActionShootProjectile to ExecuteAct, stops the move
 * animation and triggers Attack_1, then switches straight to Idle. The attack itself runs only
 * when something later calls ActionShootProjectile, after this state has already been left.
 */
using UnityEngine;

public class SupportFireAttackerState_ExecuteAct : FSMState
{
    private SupportFireBattler battler;
    public SupportFireAttackerState_ExecuteAct(SupportFireBattler _owner)
    {
        this.battler = _owner;
    }

    public override void Enter()
    {
        //발사체를 불러오는 바인드 설정
        battler.ActionShootProjectile = () =>
        {
            // The binding is set again on each entry, replacing any earlier delegate.
            battler.ExecuteAct();
        };




        //애니메이션 설정
        battler.Animator.SetBool("IsMove", false);
        battler.Animator.SetTrigger("Attack_1");

        //유휴 상태로 돌입
        battler.SetCurrentState(eSupportFireBattlerState.Idle);
    }
    public override void Doing()
    {

    }

    public override void Exit()
    {
        
    }
}
