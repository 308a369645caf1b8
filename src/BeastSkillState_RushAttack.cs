/*
 * Rush-attack skill that only plays an animation and a camera move. Entry aborts to moving if
 * every wreck is dead; otherwise the beast goes to the after-skill state when the animation ends.
 * It sets no shoot or finish callbacks.
 */
using UnityEngine;

//==================================================
// <T>돌진 공격 스킬 클래스</T>
//==================================================
public class BeastSkillState_RushAttack : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_RushAttack()
	{
	}
	public override void EnterAction()
	{
		if (GameHost.BattleWreckGenerator.IsAllDeath())
		{
			skill.IsSkillOn = false;
			owner.SetCurrentState(ePawnState.Battle_Move);
			return;
		}
		
		setOnFinishSkillAnimation(ePawnState.Battle_AfterSkill);
		owner.SetAnimatorBySkill();
		
		//## [카메라 연출] -----
		const eCameraActType CAMERA_ACT_TYPE = eCameraActType.Move;
		const eBehaviorState BEHAVIOR_STATE = eBehaviorState.ToMove_Skill_Rush_Start;
		
		owner.UpdateBehaviorScore(CAMERA_ACT_TYPE, BEHAVIOR_STATE, owner.transform.position);
	}
	public override void DoingAction(){}
	public override void ExitAction(){}
}
