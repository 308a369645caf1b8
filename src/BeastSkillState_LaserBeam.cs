/*
 * Laser beam skill. On the shoot event it fires one projectile from the contact point toward a
 * point AffectRange units right of the beast, then the beast idles after the animation.
 */
using UnityEngine;

//==================================================
// <T>비스트가 사용하는 "레이저광선" 스킬 클래스</T>
//==================================================
public class BeastSkillState_LaserBeam : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_LaserBeam()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Idle);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction() {}
	public override void ExitAction() {}

	//--------------
	// Private method
	//--------------
	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 contactPos) {
			playSkillActiveSFX(eSFX_Priority.Normal);
			ProjectileAttr projectileAttr = getProjectileAttr();
			// The target lies on the x axis only: a beast at x 4 with AffectRange 10 aims at (14,
			// 0, 0).
			projectileAttr.TargetPosition = new Vector3(owner.transform.position.x + projectileAttr.AffectRange, 0f, 0f);

			shootProjectile(projectileAttr, contactPos);
			
			// Stores the attribute on the owner's skill after the shot, so it can be read through
			// owner.Skill.
			owner.Skill.ProjectileAttr = projectileAttr;
		};
	}
}
