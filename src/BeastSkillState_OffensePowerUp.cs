/*
 * Self power-up skill. The shoot event plays sound, the buff FX and a circle FX parented to the
 * beast, then enlarges the beast, which idles after the animation. A stage change during the skill
 * restores the beast's scale and finishes the skill early.
 */
using UnityEngine;

//=======================================================
// <T>비스트가 사용하는 "파워업" 스킬 클래스</T>
//=======================================================
public class BeastSkillState_OffensePowerUp : BeastSkillPattern
{
	private Vector3 gaugeOriginScale = Vector3.zero;
	//--------------
	// Public method
	//--------------
	public BeastSkillState_OffensePowerUp()
	{
	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Idle);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction(){}
	public override void ExitAction(){}
	
	//-------
	// Utill
	//-------
	protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
	{
		base.setSkillFinishCallBacks();
		// Skill 사용중에 스테이지가 넘어갔을 경우.
		owner.OnStageChange += delegate {
			owner.BackOriginScaleToBeast();
			skill.OnSkillFinish();
			// Replacing OnSkillFinish with an empty delegate turns any later finish call for this
			// use into a no-op, so the finish logic does not run twice.
			skill.OnSkillFinish = delegate {
			};
		};
	}

	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 contactPos) {
			FXElements fxElements = App.Instance.FXElements;
			
			playSkillActiveSFX(eSFX_Priority.Normal);
			playSkillFXByBuffType(owner.transform.position);
			playFXCircleByBuffType(fxElements.BeastSkillOffensePowerUpCircleFX.gameObject, owner.transform.position, owner.transform);
			owner.ScaleUpByOffensePowerUpSkill();
		};
	}
}
