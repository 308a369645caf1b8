/*
 * Holds the beast between attacks. Enter sets a wait time from the AfterAttack stat if the target
 * wreck is alive. Once that time passes, Doing sends the beast to Battle_Skill if the target still
 * lives. Otherwise the target is cleared and the beast returns to Battle_Idle.
 */
using UnityEngine;

public class BeastStateBattle_AfterAttack : FSMState
{
	Beast beast;
    BeastSkill skill;
    float waitTime;
    float elapsedTime;

    public BeastStateBattle_AfterAttack(Pawn _owner)
	{
		owner = _owner;
		beast = owner as Beast;
        skill = beast.Skill;
    }

	public override void Enter ()
    {
        elapsedTime = 0f;

        if (beast.TargetWreck != null && beast.TargetWreck.IsWreckAlive())
        {
            waitTime = beast.Stat.AfterAttack;

            if (skill.IsSkillOn && (skill.Attribute.SkillType == eSkillType.AttackSpeedUp))
            {
                // An active AttackSpeedUp skill divides the wait by its constant. For example,
                // AfterAttack 1.0 with constant 2 gives 0.5 s.
                waitTime *= (1.0f / skill.Attribute.Constant);
            }
        }
        else
        {
            // With no live target, the state finishes right away from Enter.
            SetNextStateByAttackFinish();
            return;
        }
    }

	public override void Doing ()
    {
        elapsedTime += Time.deltaTime;

        if (elapsedTime > waitTime)
        {
            if (beast.TargetWreck.IsWreckAlive())
            {
                beast.SetCurrentState(ePawnState.Battle_Skill);
            }
            else
            {
                SetNextStateByAttackFinish();
            }
        }
    }

	public override void Exit ()
    {
        // Leaving this state always resets the animator speed to the stat value.
        beast.Animator.speed = beast.Stat.AniSpeed;
    }


    void SetNextStateByAttackFinish()
    {
        var period = GameHost.BehaviorScore.ZoomInOutScorePeriods[eBehaviorState.ToZoom_Move];
        beast.OnBehaviorScoreMic.Say(period);

        if (skill.IsSkillOn && (skill.Attribute.SkillType == eSkillType.AttackSpeedUp))
        {
            // An AttackSpeedUp skill ends when the attack sequence ends.
            skill.OnSkillFinish();
        }

        beast.TargetWreck = null;
        beast.SetCurrentState(ePawnState.Battle_Idle);
    }
}
