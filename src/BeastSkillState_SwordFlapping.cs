/*
 * Sword-flapping skill that spawns its projectile on the owner's target wreck, raised by a fixed
 * offset, or at the contact point when there is no target. Entry also asks the camera to move 1
 * unit ahead of the beast, and the beast attacks again after the animation.
 */
using UnityEngine;

//==================================================
// <T>베기 스킬 (고서리 쿠 스킬)</T>
//==================================================
public class BeastSkillState_SwordFlapping : BeastSkillPattern
{
	const float PROJECTILE_POSITION_OFFSET_Y = 2.7f;

	//--------------
	// Public method
	//--------------
	public BeastSkillState_SwordFlapping()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Attack);
		owner.SetAnimatorBySkill();
		
		//## [카메라 연출] -----
		const eCameraActType CAMERA_ACT_TYPE = eCameraActType.Move;
		const eBehaviorState BEHAVIOR_STATE = eBehaviorState.ToMove_Skill_Lethal_Slash;
		
		Vector3 pos = owner.transform.position;
		pos.x += 1f;
		
		owner.UpdateBehaviorScore(CAMERA_ACT_TYPE, BEHAVIOR_STATE, pos);
	}
	public override void DoingAction(){}
	public override void ExitAction(){}

	//-------
	// Utill
	//-------
	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 vecContactPos) {
			playSkillActiveSFX(eSFX_Priority.Normal);
			Vector3 wreckPos = (owner.TargetWreck != null) ? owner.TargetWreck.transform.position : vecContactPos;
			ProjectileAttr attr = getProjectileAttr(wreckPos);
			
			if (owner.TargetWreck != null)
			{				
				vecContactPos = wreckPos;
				// Only the spawn point is raised. The target passed to getProjectileAttr stays at
				// the wreck's own position, so a wreck at y 0 gives a spawn at y 2.7.
				vecContactPos.y += PROJECTILE_POSITION_OFFSET_Y;
			}
			
			shootProjectile(attr, vecContactPos);
		};
	}
}
