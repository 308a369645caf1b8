/*
 * Self-heal beast skill. When the animation fires its shoot event, GameHost heals the owner by the
 * skill's Constant value. The skill counts as finished only when GameHost runs the FX callback
 * handed to it, and the beast goes back to moving after the animation.
 */
using UnityEngine;

//==================================================================
// <T>비스트가 사용하는 "자기자신을 힐해주는" 스킬 클래스</T>
//==================================================================
public class BeastSkillState_HealSelf : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_HealSelf()
	{	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Move);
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
			GameHost.HealToBeast(owner, skillAttr.Constant, getPlaySkillFX());
		};
	}
	System.Action<Vector3, Transform> getPlaySkillFX()
	{
		// A fresh delegate is built for each heal, so the buff FX and the finish call happen in
		// the same invocation.
		System.Action<Vector3, Transform> ret = delegate(Vector3 pos, Transform parent){
			playSkillFXByBuffType(pos);
			skill.OnSkillFinish();
		};
		
		return ret;
	}
}
