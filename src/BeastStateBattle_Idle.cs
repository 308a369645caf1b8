/*
 * Waits 0.4 s, then moves on to Battle_Move. One case can wait longer: a skill triggered by
 * attacks that is still on. There, each extra frame is counted, and after more than 20 the skill
 * is switched off and the beast moves.
 */
using UnityEngine;

public class BeastStateBattle_Idle : FSMState
{
	#region Member Variables
	Beast beast;
	float elapedTime;
	int delayCount;
	float idiotTime = .4f;
	#endregion

	public BeastStateBattle_Idle(Pawn _owner)
	{
		owner = _owner;
		beast = owner as Beast;
	}

	#region Public methods
	public override void Enter()
	{
		elapedTime = 0f;
        delayCount = 0;
	}

	public override void Doing()
	{
		elapedTime += Time.deltaTime;
		if( elapedTime >= idiotTime )
		{
            if (beast.Skill.Attribute.ActTermsType == eSkillActTermsType.Attack)
            {
                if (!beast.Skill.IsSkillOn)
                {
                    owner.SetCurrentState(ePawnState.Battle_Move);
                }
                else
                {
                    delayCount++;

                    // delayCount counts Doing calls after the 0.4 s wait, so the skill is forced
                    // off on the 21st.
                    if(delayCount > 20)
                    {
                        beast.Skill.IsSkillOn = false;
                        owner.SetCurrentState(ePawnState.Battle_Move);
                    }
                }
            }
            else 
            {
                owner.SetCurrentState(ePawnState.Battle_Move);
            }
		}
	}

	public override void Exit()
	{
	}
	#endregion
}
