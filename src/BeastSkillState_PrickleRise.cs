/*
 * Prickle-rise skill. Instead of firing forward, it spawns the projectile on the owner's target
 * wreck when one exists, or else at the contact point. The beast returns to attacking after the
 * animation.
 */
using UnityEngine;

//========================================================
// <T>고슴도치가 사용하는 "가시솟구치기" 스킬 클래스</T>
//========================================================
public class BeastSkillState_PrickleRise : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_PrickleRise()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Attack);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction() {}
	public override void ExitAction() {}
	
	//-------
	// Utill
	//-------
	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 contactPos) {
			playSkillActiveSFX(eSFX_Priority.Normal);
			// The same position feeds the projectile's target, so with no target wreck both the
			// spawn point and the target are the contact point.
			Vector3 wreckPos = (owner.TargetWreck != null) ? owner.TargetWreck.transform.position : contactPos;
			ProjectileAttr attr = getProjectileAttr(wreckPos);

			// 발사체를 전방으로 쏘는게 아니라, 적이 있는 타격위치에 소환시키도록 한다.
			if (owner.TargetWreck != null)
			{				
				contactPos = wreckPos;
			}
			
			shootProjectile(attr, contactPos);
		};
	}
}
