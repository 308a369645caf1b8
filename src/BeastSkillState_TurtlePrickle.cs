/*
 * Turtle prickle throw. The projectile is aimed at and spawned on the owner's target wreck when
 * one exists, otherwise at the contact point, and the beast attacks again after the animation.
 */
using UnityEngine;

//=================================================
// <T>비스트가 사용하는 "거북이 가시 던지기" 스킬 클래스</T>
//=================================================
public class BeastSkillState_TurtlePrickle : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------	
	public BeastSkillState_TurtlePrickle()
	{}
	public override void EnterAction()
	{
		// All the callbacks are set before the skill animation starts, so they are in place when
		// it runs.
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Attack);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction(){}
	public override void ExitAction(){}
	
	//-------
	// Utill
	//-------
	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 contactPos) {
			playSkillActiveSFX(eSFX_Priority.Normal);
			Vector3 tartgetWreckPos = (owner.TargetWreck != null) ? owner.TargetWreck.transform.position : contactPos;
			ProjectileAttr attr = getProjectileAttr(tartgetWreckPos);
			
			if (owner.TargetWreck != null)
			{				
				contactPos = tartgetWreckPos;
			}
			
			shootProjectile(attr, contactPos);
		};
	}
}
