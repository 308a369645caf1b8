/*
 * Gives a whole-team offense buff when a beast uses its skill. On entry, if the shared buff is
 * already on, the skill is turned off and the owner goes back to moving. Otherwise, callbacks are
 * set and the skill animation plays. When the shot fires, the shared buff flag and constant are
 * set, and effects and scale-up are applied to the beasts. A stage change during the skill clears
 * the flag and restores the owner's scale.
 */
using UnityEngine;
using System.Collections.Generic;

//=======================================================
// <T>비스트가 사용하는 "공격력 증가" 스킬 클래스</T>
//=======================================================
public class BeastSkillState_OffensePowerUpWhole : BeastSkillPattern
{
	private Vector3 gaugeOriginScale = Vector3.zero;
	private BattleBeastGenerator beastGenerator = null;
	private BattleBuffInfos buffInfos = null;

	//--------------
	// Public method
	//--------------
	public BeastSkillState_OffensePowerUpWhole()
	{
		beastGenerator = GameHost.BattleBeastGenerator;
		buffInfos = GameHost.BattleBuffInfos;
	}
	public override void EnterAction()
	{
		// Only one whole-team buff can be active, so a second caster skips its animation entirely.
		if (buffInfos.IsOnOffensePowerUpWhole)
		{
			skill.IsSkillOn = false;
			owner.SetCurrentState(ePawnState.Battle_Move);
		}
		else
		{
			setSkillFinishCallBacks();
			setOnShootSkill();
			setOnFinishSkillAnimation(ePawnState.Battle_Move);
			owner.SetAnimatorBySkill();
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
			buffInfos.IsOnOffensePowerUpWhole = true;
			buffInfos.OffensePowerUpWholeConstant = skill.Attribute.Constant;
			playSkillActiveSFX(eSFX_Priority.Normal);
			playFXToWholeBeast();
		};
	}
	protected override void setSkillFinishCallBacks(GameObject fxPlayedObj = null)
	{
		base.setSkillFinishCallBacks();
		// Skill 사용중에 스테이지가 넘어갔을 경우.
		owner.OnStageChange += delegate {
			buffInfos.IsOnOffensePowerUpWhole = false;
			owner.BackOriginScaleToBeast();
			skill.OnSkillFinish();
			// The finish callback runs once and is then replaced with an empty delegate, so later
			// finish calls do nothing.
			skill.OnSkillFinish = delegate {
			};
		};
	}

	void playFXToWholeBeast()  // GC.Alloc
	{		
		FXElements fxElements = App.Instance.FXElements;
		List<Beast> beasts = beastGenerator.GenerateBeasts;

		playSkillFXByBuffType(owner.transform.position);
		owner.ScaleUpByOffensePowerUpSkill();

		for (int i = 0; i < beasts.Count; i++)
		{
			Beast targetBeast = beasts[i];
			const eSkillType type = eSkillType.OffensePowerUpWhole;

			// Other beasts that are running this same skill right now are skipped.
			if (targetBeast != owner && targetBeast.Skill.Attribute.SkillType == type && targetBeast.Skill.IsSkillOn)
			{
				continue;
			}

			playFXCircleByBuffType(fxElements.BeastSkillOffensePowerUpCircleFX.gameObject, targetBeast.transform.position, targetBeast.transform);
			targetBeast.ScaleUpByOffensePowerUpSkill();
		}
	}
}
