/*
 * Gatling-gun beast skill that relies on the base pattern's shoot callback. On entry it wires the
 * finish, shoot and animation-end callbacks, and the beast returns to attacking after the
 * animation.
 */
using UnityEngine;

//===========================================================
// <T>비스트가 사용하는 "캣링건(고양이 기관총)" 스킬 클래스</T>
//===========================================================
public class BeastSkillState_GatlingGun : BeastSkillPattern
{
	ProjectilePlayer projectilePlayer = null;
	
	//--------------
	// Public method
	//--------------
	public BeastSkillState_GatlingGun()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Attack);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction()
	{}
	public override void ExitAction()
	{}
}
