/*
 * Does all its work on entry. If GameHost.AttemptAttackToWreck fails, the beast goes straight to
 * Battle_AfterAttack. Otherwise it reports a camera move ahead of the beast, plus a zoom for
 * ranged roles, and calls Attack.
 */
using UnityEngine;

public class BeastStateBattle_Attack : FSMState
{
    enum AttemptAttackResult
    {
        AttackPossible = 0,
        WreckAlreadyDeath,
    }

    Beast beast;


    public BeastStateBattle_Attack(Pawn _owner)
	{
		owner = _owner;
		beast = owner as Beast;
	}

	public override void Enter()
    {
        // 여기로 넘어오기 전에 TargetWreck이 비는 경우
        // TargetWreck도 없는데 대상에게 데미지를 입히려고서는 안된다.
        if(!GameHost.AttemptAttackToWreck(beast))
        {
            beast.SetCurrentState(ePawnState.Battle_AfterAttack);
        }
        else 
        {
            float offset = 1;
            var type = eBehaviorState.ToMove_CloseAttack;
            if (beast.Stat.Role == eBeastRole.Long || beast.Stat.Role == eBeastRole.Fly)
            {
                // The camera target is 1 unit ahead for melee roles, 15 for Long and 13 for Fly.
                offset = beast.Stat.Role == eBeastRole.Long ? 15 : 13;
                type = eBehaviorState.ToMove_LongAttack;
                var period = GameHost.BehaviorScore.ZoomInOutScorePeriods[eBehaviorState.ToZoom_Attack];
                beast.OnBehaviorScoreMic.Say(period);
            }
            var p = GameHost.BehaviorScore.CameraMoveScorePeriods[type];
            p.Position = beast.transform.position + offset * Vector3.right;
            beast.OnBehaviorScoreMic.Say(p);
            beast.Attack();
        }
    }

	public override void Doing ()
    {

	}

	public override void Exit ()
    {
    }
}
