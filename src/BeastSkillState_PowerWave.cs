/*
 * Power-wave skill. The shoot event fires a projectile toward a point MoveDist units right of the
 * beast, and the beast returns to moving after the animation.
 */
using UnityEngine;

//========================================================
// <T>비스트가 사용하는 "PowerWave" 스킬 클래스</T>
//========================================================
public class BeastSkillState_PowerWave : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_PowerWave()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Move);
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
			attr.TargetPosition = new Vector3(owner.transform.position.x + attr.MoveDist, 0f, 0f);
			// The incoming contact point is discarded. The wave always starts 2 units ahead of the
			// beast at the height of lane index 2, so a beast at x 3 starts it at x 5.
			contactPos = owner.transform.position;
			contactPos.x += 2f;
			contactPos.y = GameHost.BattleLaneHandler[2].y;
						
			shootProjectile(attr, contactPos);
		};
	}	
}
