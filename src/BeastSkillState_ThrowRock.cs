/*
 * Rock-throw skill. The shoot event fires a projectile from the contact point toward a point
 * MoveDist units right of the beast on the x axis, and the beast idles after the animation.
 */
using UnityEngine;

//========================================================
// <T>비스트가 사용하는 "돌던지기" 스킬 클래스</T>
//========================================================
public class BeastSkillState_ThrowRock : BeastSkillPattern
{
	ProjectilePlayer projectilePayer = null; 
	//--------------
	// Public method
	//--------------
	public BeastSkillState_ThrowRock()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Idle);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction() {}
	public override void ExitAction(){}

	//-------
	// Utill
	//-------
	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 contactPos) {
			playSkillActiveSFX(eSFX_Priority.Normal);
			ProjectileAttr attr = getProjectileAttr();
			// For example, a beast at x 2 with MoveDist 8 targets (10, 0, 0).
			attr.TargetPosition = new Vector3(owner.transform.position.x + attr.MoveDist, 0f, 0f);
						
			shootProjectile(attr, contactPos);
		};
	}	
}
