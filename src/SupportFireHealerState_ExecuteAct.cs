/*
 * If every wreck is in a death state, the healer goes back to Idle without acting. Otherwise it
 * binds ActionShootProjectile to ExecuteAct, picks a random facing, triggers the attack animation
 * and switches to Idle.
 */
using UnityEngine;

public class SupportFireHealerState_ExecuteAct : FSMState
{
    private SupportFireBattler battler;
    private SupportFireFlyHealer healer;

    public SupportFireHealerState_ExecuteAct(SupportFireBattler _owner)
    {
        this.battler = _owner;
        // The else branch in Enter relies on the owner being a SupportFireFlyHealer, because the
        // as cast leaves healer null for any other type.
        this.healer = _owner as SupportFireFlyHealer;
    }

    public override void Enter()
    {
        // This check runs only on entry, so a wreck that dies later does not cancel an attack that
        // has already been bound.
        if (GameHost.BattleWreckGenerator.IsAllDeathState())
        {
            battler.SetCurrentState(eSupportFireBattlerState.Idle);
        }
        else
        {
            //발사체를 불러오는 바인드 설정
            battler.ActionShootProjectile = () =>
            {
                battler.ExecuteAct();
            };

            //방향 설정
            healer.SetRandomFaceDirByFire();

            //애니메이션 설정
            battler.Animator.SetBool("IsMove", false);
            battler.Animator.SetTrigger("Attack_1");

            //유휴 상태로 돌입
            battler.SetCurrentState(eSupportFireBattlerState.Idle);
        }


    }
    public override void Doing()
    {

    }

    public override void Exit()
    {
        
    }
}
