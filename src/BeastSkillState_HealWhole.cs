/*
 * Whole-team heal. On the shoot event it plays the buff FX on the caster and asks GameHost to heal
 * every beast by the skill's Constant. It passes a callback that plays the supply-box heal FX at a
 * given position and finishes the skill, so the skill ends only when GameHost invokes that
 * callback. Afterward the beast resumes moving.
 */
using UnityEngine;

//==========================================================
// <T>비스트가 사용하는 "우주선을 힐해주는" 스킬 클래스</T>
//==========================================================
public class BeastSkillState_HealWhole : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_HealWhole()
	{		
	}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Move);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction(){}
	public override void ExitAction(){}

	//--------
	// Utill
	//--------
	System.Action<Vector3, Transform> getPlaySkillFX()  // GC.Alloc
	{
		System.Action<Vector3, Transform> ret = delegate(Vector3 pos, Transform parent){
			FXElements fxElements = App.Instance.FXElements;
			GameHost.PlayFX(fxElements.SupplyBox_HealFX.gameObject, pos, parent);
			skill.OnSkillFinish();
		};
		
		return ret;
	}

	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 contactPos) {
			playSkillActiveSFX(eSFX_Priority.Normal);
			// The caster's own buff FX plays at once, separate from the heal FX played later
			// through the callback.
			playSkillFXByBuffType(owner.transform.position);
			
			GameHost.HealToWholeBeast(skillAttr.Constant, getPlaySkillFX());  // GC.Alloc
		};
	}
}
