/*
 * Placeholder skill that installs no callbacks and plays no skill animation; entering it sends the
 * beast straight to attacking.
 */
using UnityEngine;

//==================================================
// <T>비스트가 사용하는 "NoSkill" 스킬 클래스</T>
//==================================================
public class BeastSkillState_NoSkill : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_NoSkill()
	{
	}
	public override void EnterAction()
	{
		owner.SetCurrentState(ePawnState.Battle_Attack);
	}
	public override void DoingAction(){}
	public override void ExitAction(){}
}
