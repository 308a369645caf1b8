/*
 * Slash variant that first checks for a wreck in the front range around the beast and aborts to
 * moving if none is found. Otherwise it wires the callbacks, plays the animation, and queues
 * camera move and zoom behaviors aimed 11 units ahead. The shoot event fires a projectile
 * AffectRange ahead and keeps its attribute on the owner's skill. The animation end queues a zoom
 * back and switches the beast to idle.
 */
using UnityEngine;

//==================================================
// <T>베기 스킬 (곰 스킬)</T>
//==================================================
public class BeastSkillState_SlashMu : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_SlashMu()
	{	}
	public override void EnterAction()
	{
		const int MID_RANGE_INDEX = (int)eRangePivot.Front;
		RangeXInfo rangeXInfo = RangeCreator.GetRangeX((eRangePivot)MID_RANGE_INDEX, 
		                                               owner.transform.position.x);
		
		if (GameHost.IsWreckInRange(rangeXInfo) == false)
		{
			skill.IsSkillOn = false;
			owner.SetCurrentState(ePawnState.Battle_Move);
		}
		else
		{

			setSkillFinishCallBacks();
			setOnShootSkill();
			setOnFinishSkillAnimation(ePawnState.Battle_Idle);
			owner.SetAnimatorBySkill();
		
						
			//## [카메라 연출] -----
			const eCameraActType CAMERA_ACT_TYPE = eCameraActType.Move;
			const eBehaviorState BEHAVIOR_STATE = eBehaviorState.ToMove_Skill_Lethal_Slash;
		
			Vector3 pos = owner.transform.position;
			pos.x += 11f;
		
			owner.UpdateBehaviorScore(CAMERA_ACT_TYPE, BEHAVIOR_STATE, pos);	


			//## [카메라 줌인 연출] -----
			const eCameraActType CAMERA_ACT_TYPE_B = eCameraActType.ZoomInOut;
			const eBehaviorState BEHAVIOR_STATE_B = eBehaviorState.ToZoomOut_Skill_Lethal_Slash;

			owner.UpdateBehaviorScore(CAMERA_ACT_TYPE_B, BEHAVIOR_STATE_B, pos);	
		}		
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
			ProjectileAttr attr = getProjectileAttr();
			attr.TargetPosition = new Vector3(owner.transform.position.x + attr.AffectRange, 0f, 0f);
						
			shootProjectile(attr, contactPos);
			owner.Skill.ProjectileAttr = attr;
		};
	}
	/// <summary>
	/// Declared virtual rather than override, so it hides the base method. The call in EnterAction
	/// still binds to this version because it is made from this class.
	/// </summary>
	protected virtual void setOnFinishSkillAnimation(ePawnState state)
	{
		owner.OnSkillAnimationFinish = delegate{	
			//## [카메라 연출] -----
			const eCameraActType CAMERA_ACT_TYPE = eCameraActType.ZoomInOut;
			const eBehaviorState BEHAVIOR_STATE = eBehaviorState.ToZoom_Move;

			owner.UpdateBehaviorScore(CAMERA_ACT_TYPE, BEHAVIOR_STATE, owner.transform.position);
			
			// This class only passes the idle state, so the state is always set here.
			if (state != ePawnState.Battle_Escape)
			{
				owner.SetCurrentState(state);
			}
		};
	}
}
