/*
 * Decides, each time a beast enters its skill state, whether to fire its skill or fall back to
 * attacking or moving, and hands the skill's per-frame work to one pattern object chosen from the
 * skill type. The constructor builds that pattern once, so Enter, Doing and Exit all act on the
 * same cached instance for the beast's lifetime. Enter runs inside Pawn.SetCurrentState, and each
 * fallback calls SetCurrentState again, so a rejected skill passes straight through this state
 * within a single call.
 */
using UnityEngine;

using System;

public class BeastStateBattle_Skill : FSMState
{
	/// <summary>
	/// Chosen and cached once in the constructor; Enter, Doing and Exit forward to it, and its
	/// skill.IsSkillOn flag keeps the skill from being started again while it runs.
	/// </summary>
	private BeastSkillPattern skillPattern;
	private bool wantFocusCam;
	private Beast beast;

	public BeastStateBattle_Skill( Beast owner )
	{
		// Built from owner.Skill.Attribute.SkillType, so the owner's skill must already be set
		// when this state is constructed.
		skillPattern = createSkillFSMState( owner );
		beast = owner;
	}

	/// <summary>
	/// Picks which branch of Enter runs: true when the skill's act terms are Move rather than tied
	/// to attacking a wreck.
	/// </summary>
	private bool isMoveTypeEqualsSkillActTerms
	{
		get
		{
			return skillPattern.skillAttr.ActTermsType == eSkillActTermsType.Move;
		}
	}

	public override void Enter()
	{
		Beast skillOwner = skillPattern.owner;
		// Runs before any check, so the forced landing happens even when Enter leaves this state
		// at once.
		skillOwner.OnStepLandForce();

		// Move-type skills: a successful attack attempt on a wreck takes priority, and every other
		// rejection sends the beast back to moving.
		if ( isMoveTypeEqualsSkillActTerms )
		{
			if ( GameHost.AttemptAttackToWreck( skillPattern.owner ) )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Attack );
				return;
			}

			// The checks share one order in both branches: the user's skill level for this beast
			// ID, then whether the skill is already on, then the random chance roll, which is only
			// taken when the first two pass.
			if ( !UserProperty.IsSkillUseLevel( skillOwner.Stat.ID ) )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Move );
				return;
			}

			if ( skillPattern.skill.IsSkillOn )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Move );
				return;
			}
			
			if ( ! skillPattern.skillAttr.IsGetSkillChance() )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Move );
				return;
			}
		}
		else
		{
			// Other skills need a wreck to attack first; without one the beast keeps moving, and a
			// skill rejected after that falls back to a plain attack.
			if ( ! GameHost.AttemptAttackToWreck( skillPattern.owner ) )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Move );
				return;
			}

			if ( !UserProperty.IsSkillUseLevel( skillOwner.Stat.ID ) )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Attack );
				return;
			}

			if ( skillPattern.skill.IsSkillOn )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Attack );
				return;
			}
			
			if ( ! skillPattern.skillAttr.IsGetSkillChance() )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Attack );
				return;
			}

			// Even after the chance roll succeeds, the skill is withheld and the beast moves on
			// when every wreck is dead or none is targeted.
			if ( GameHost.BattleWreckGenerator.IsAllDeath() )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Move );
				return;
			}

			if ( skillOwner.TargetWreck == null )
			{
				skillOwner.SetCurrentState( ePawnState.Battle_Move );
				return;
			}
		}

		// Set before EnterAction so a later Enter sees the skill as on and redirects instead of
		// starting it a second time.
		skillPattern.skill.IsSkillOn = true;
		skillPattern.EnterAction();
	}

	public override void Doing()
	{
		skillPattern.DoingAction();
	}

	public override void Exit()
	{
		// Also runs when Enter redirected to another state, because SetCurrentState exits the
		// current state first, so ExitAction is reached without EnterAction having run.
		skillPattern.ExitAction();
	}

	/// <summary>
	/// Maps the skill type to its pattern class; every paired No and Mu type shares one class
	/// except the Slash pair, which gets SlashMu. CacheValues is called once here, so anything the
	/// pattern caches reflects the owner as it is at construction.
	/// </summary>
	private BeastSkillPattern createSkillFSMState( Beast skillOwner )
	{
		BeastSkillPattern retSkill = null;
		switch( skillOwner.Skill.Attribute.SkillType )
		{
		case eSkillType.NoSkill:					retSkill = new BeastSkillState_NoSkill();				break;
		case eSkillType.Rush:						retSkill = new BeastSkillState_Rush();					break;
		case eSkillType.AttackGoldUp:				retSkill = new BeastSkillState_AttackGoldUp();			break;
		case eSkillType.AttackGoldUpWhole:			retSkill = new BeastSkillState_AttackGoldUpWhole();		break;
		case eSkillType.OffensePowerUp:				retSkill = new BeastSkillState_OffensePowerUp();		break;
		case eSkillType.OffensePowerUpWhole:		retSkill = new BeastSkillState_OffensePowerUpWhole();	break;
		case eSkillType.AttackSpeedUp:				retSkill = new BeastSkillState_AttackSpeedUp();			break;
		case eSkillType.HealSelf:					retSkill = new BeastSkillState_HealSelf();				break;
		case eSkillType.HealWhole:					retSkill = new BeastSkillState_HealWhole();				break;
		case eSkillType.HealSelf_OnAttack:			retSkill = new BeastSkillState_HealSelfOnAttack();		break;

		case eSkillType.CarpetBoming:				retSkill = new BeastSkillState_CarpetBoming();			break;
		case eSkillType.ElectricWave:				retSkill = new BeastSkillState_ElectricWave();			break;
		case eSkillType.SonicBoom:					retSkill = new BeastSkillState_SonicBoom();				break;
		case eSkillType.Cyclone:					retSkill = new BeastSkillState_Cyclone();				break;
		case eSkillType.ThrowBolt:					retSkill = new BeastSkillState_ThrowRock();				break;
		case eSkillType.ThrowRock:					retSkill = new BeastSkillState_ThrowRock();				break;
		case eSkillType.ThunderDrop:				retSkill = new BeastSkillState_ThunderDrop();			break;
		case eSkillType.PowerWave:					retSkill = new BeastSkillState_PowerWave();				break;
		case eSkillType.StrongFist:					retSkill = new BeastSkillState_StrongFist();			break;
		case eSkillType.BoneRain:					retSkill = new BeastSkillState_BoneRain();				break;
		case eSkillType.FireMissile:				retSkill = new BeastSkillState_FireMissile();			break;
		case eSkillType.LaserBeam:					retSkill = new BeastSkillState_LaserBeam();				break;
		case eSkillType.PrickleRise:				retSkill = new BeastSkillState_PrickleRise();			break;
		case eSkillType.PrickleDrop:				retSkill = new BeastSkillState_PrickleDrop();			break;
		case eSkillType.BatCyclone:					retSkill = new BeastSkillState_BatCyclone();			break;
		case eSkillType.TurtlePrickle:				retSkill = new BeastSkillState_TurtlePrickle();			break;

		case eSkillType.BuckshotMissileNo:			retSkill = new BeastSkillState_BuckshotMissile();		break;
		case eSkillType.BuckshotMissileMu:			retSkill = new BeastSkillState_BuckshotMissile();		break;
		case eSkillType.BeamRainNo:					retSkill = new BeastSkillState_BeamRain();				break;
		case eSkillType.BeamRainMu:					retSkill = new BeastSkillState_BeamRain();				break;
		case eSkillType.GatlingGunNo:				retSkill = new BeastSkillState_GatlingGun();			break;
		case eSkillType.GatlingGunMu:				retSkill = new BeastSkillState_GatlingGun();			break;
		case eSkillType.SlashNo:					retSkill = new BeastSkillState_Slash();					break;
		case eSkillType.SlashMu:					retSkill = new BeastSkillState_SlashMu();				break;
		case eSkillType.ThunderRadiationNo:			retSkill = new BeastSkillState_ThunderRadiation();		break;
		case eSkillType.ThunderRadiationMu:			retSkill = new BeastSkillState_ThunderRadiation();		break;
		case eSkillType.SwordFlappingNo:			retSkill = new BeastSkillState_SwordFlapping();			break;
		case eSkillType.SwordFlappingMu:			retSkill = new BeastSkillState_SwordFlapping();			break;
		case eSkillType.EnergyWave:					retSkill = new BeastSkillState_EnergyWave();			break;
		case eSkillType.RushAttack:					retSkill = new BeastSkillState_RushAttack();			break;
		}

		retSkill.CacheValues( skillOwner );

		return retSkill;
	}

	void checkIsAttackType( Beast skillOwner )
	{
		switch( skillOwner.Skill.Attribute.SkillType )
		{
		case eSkillType.NoSkill:
		case eSkillType.Rush:
		case eSkillType.AttackGoldUp:
		case eSkillType.AttackGoldUpWhole:
		case eSkillType.OffensePowerUp:
		case eSkillType.OffensePowerUpWhole:
		case eSkillType.HealSelf:
		case eSkillType.HealWhole:
		case eSkillType.HealSelf_OnAttack:
			break;
		default :
			wantFocusCam = true;
			break;
		}
	}

	void moveCamera()
	{
		if ( ! wantFocusCam )
			return;

		float offset = 1.0f;
		eBehaviorState changeState = eBehaviorState.ToMove_Skill_Attack;
		if ( beast.Stat.Role == eBeastRole.Fly || beast.Stat.Role == eBeastRole.Long )
		{
			offset = ( beast.Stat.Role == eBeastRole.Long ) ? 15.0f : 13.0f;
			ScorePeriod zoomState = GameHost.BehaviorScore.ZoomInOutScorePeriods[eBehaviorState.ToZoom_Attack];
			beast.OnBehaviorScoreMic.Say( zoomState );
		}

		ScorePeriod newState = GameHost.BehaviorScore.CameraMoveScorePeriods[changeState];
		newState.Position = beast.transform.position + ( offset * Vector3.right );
		beast.OnBehaviorScoreMic.Say( newState );
	}

}
