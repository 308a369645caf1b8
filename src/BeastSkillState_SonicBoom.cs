/*
 * Sonic-boom skill that relies on the base pattern's shoot callback. It wires the finish, shoot
 * and animation-end callbacks, plays the skill animation, then returns to attacking.
 */
using UnityEngine;

//=========================================================
// <T>비스트가 사용하는 "음파폭발" 스킬 클래스</T>
//=========================================================
public class BeastSkillState_SonicBoom : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_SonicBoom()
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
