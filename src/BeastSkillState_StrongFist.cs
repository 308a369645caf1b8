/*
 * Strong-fist skill with no custom behavior: base callbacks are wired, the skill animation plays,
 * and the beast returns to attacking afterward.
 */
using UnityEngine;

//=======================================
// <T>공격 스킬 -- 강한 주먹</T>
//=======================================
public class BeastSkillState_StrongFist : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_StrongFist()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Attack);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction(){}
	public override void ExitAction(){}
}
