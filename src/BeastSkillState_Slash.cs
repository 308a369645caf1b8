/*
 * Slash skill that uses the base shoot behavior. It wires the callbacks, plays the skill animation
 * and returns to attacking afterward. It also asks the camera to move to a point 1 unit ahead of
 * the beast.
 */
using UnityEngine;

//==================================================
// <T>베기 스킬 (곰 스킬)</T>
//==================================================
public class BeastSkillState_Slash : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_Slash()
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
}
