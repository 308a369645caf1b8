/*
 * Rush skill driven frame by frame. Entry aborts to moving if every wreck is dead; otherwise it
 * plays the skill animation and starts a camera move. When the animation ends, FX and sound play,
 * the finish callback is set to stop that FX, the animator speeds up and rushing is enabled.
 * DoingAction then slides the beast right each frame, stopping short of the leftmost live wreck,
 * until GameHost reports a rush attack and the beast switches to attacking.
 */
using UnityEngine;

//===========================================================================================
// <T>돌진 스킬로 해당 비스트가 모든 우주선을 파괴하고 있는 경우는, Escape 비스트로 Event 전환</T>
//===========================================================================================
public class BeastSkillState_Rush : BeastSkillPattern
{
	/// <summary>
	/// This is non-zero only while the animator is sped up. ExitAction uses it to tell whether the
	/// speed still needs restoring, and turnBackAnimatorSpeed zeroes it so the speed is not
	/// restored twice.
	/// </summary>
	private float orginAnimatorSpeed = 0f;
	private bool isPossibleRush = false;
	private float rushSpeed = 35f;

	//--------------
	// Public method
	//--------------
	public BeastSkillState_Rush(){	}

	public override void EnterAction()
	{
		if (GameHost.BattleWreckGenerator.IsAllDeath())
		{
			skill.IsSkillOn = false;
			owner.SetCurrentState(ePawnState.Battle_Move);
			return;
		}
		
		setOnFinishSkillAnimation(ePawnState.Battle_Move);
		owner.SetAnimatorBySkill();

		//## [카메라 연출] -----
		const eCameraActType CAMERA_ACT_TYPE = eCameraActType.Move;
		const eBehaviorState BEHAVIOR_STATE = eBehaviorState.ToMove_Skill_Rush_Start;

		owner.UpdateBehaviorScore(CAMERA_ACT_TYPE, BEHAVIOR_STATE, owner.transform.position);
	}

	public override void DoingAction()
	{

		if (isPossibleRush == false)
			return;
		
		//모든 우주선 처리하면 Escape 상태로 전환된다.
		if (GameHost.AttemptAttackToWreckByRushSkill(owner))
		{
			turnBackAnimatorSpeed();
			skill.OnSkillFinish();
			owner.SetCurrentState(ePawnState.Battle_Attack);
		}
		else 
		{			
			Wreck wreck = GameHost.BattleWreckGenerator.FindMostLeftSideLiveWreck();
			
			if (wreck == null)
				return;
			
			Vector3 nextBeastPos = getNextMovePos();
			nextBeastPos = attemptCorrectPos(wreck, nextBeastPos);
			owner.transform.position = nextBeastPos;
			
			//## [카메라 연출] -----
			const eCameraActType CAMERA_ACT_TYPE = eCameraActType.Move;						
			float cameraPosOffset = 8f;
			// The camera target leads the beast by 8 units.
			nextBeastPos.x += cameraPosOffset;

			owner.UpdateBehaviorScore(CAMERA_ACT_TYPE, eBehaviorState.ToMove_Skill_Rush_Doing, nextBeastPos);
		}
	}

	public override void ExitAction()
	{
		if (orginAnimatorSpeed != 0f)
		{
			turnBackAnimatorSpeed();
			skill.OnSkillFinish();
		}

		// Cleared so that a later entry waits for the animation to end before the beast moves
		// again.
		isPossibleRush = false;
	}

	//-------
	// Utill
	//-------
	protected override void setOnFinishSkillAnimation(ePawnState state)
	{
		owner.OnSkillAnimationFinish = delegate{			
			GameObject fxPlayedObj = playSkillFXByBuffType(owner.transform.position, owner.transform);
			playSkillActiveSFX(eSFX_Priority.Normal);
			setSkillFinishCallBacks(fxPlayedObj);
			setAnimatorSpeedUp();
			isPossibleRush = true;			
		};
	}

	protected override void setSkillFinishCallBacks(GameObject fxPlayedObj)
	{
		base.setSkillFinishCallBacks();
		skill.OnSkillFinish += delegate {			
			GameHost.StopFX(fxPlayedObj);
		};
	}
	
	void setAnimatorSpeedUp()
	{
		orginAnimatorSpeed = owner.Animator.speed;
		owner.Animator.speed = 10f;
		owner.Animator.SetBool("IsMove", true);
	}
	void turnBackAnimatorSpeed()
	{
		owner.Animator.speed = orginAnimatorSpeed;
		owner.Animator.SetBool("IsMove", false);
		orginAnimatorSpeed = 0f;
	}

	Vector3 getNextMovePos()
	{
		// At 35 units per second and a 0.02 s frame, the beast moves 0.7 units.
		float dist = Time.deltaTime * rushSpeed;
		Vector3 nextBeastPos = owner.transform.position;
		nextBeastPos.x += Vector3.right.x * dist;
		return nextBeastPos;
	}
	Vector3 attemptCorrectPos(Wreck wreck, Vector3 nextBeastPos)
	{
		// Clamps the position so the beast stops just inside attack range: a wreck at x 20 with
		// range 3 turns any next x above 17 into 17.01.
		float wreckPosX = wreck.transform.position.x - owner.PlayStat.AttackRange;
		
		if (wreckPosX < nextBeastPos.x) 
		{
			nextBeastPos.x = wreckPosX + 0.01f;
		} 
		
		return nextBeastPos;
	}
}
