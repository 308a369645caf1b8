/*
 * Maps integer beast IDs and skill types to sound effect names, then plays those sounds or hands
 * the names to callers during battle. Initialize fills five dictionaries once, and every public
 * method reads them afterwards. Calling PlayFootStepSFX, PlayAttackSFX or
 * GetNormalAttackHitSFXName before Initialize, or with an ID that was never registered, throws
 * KeyNotFoundException from the dictionary indexer; GetSkillSoundSet returns null in that case
 * instead. Footsteps resolve in two hops, from ID to footstep kind and then from kind to a list of
 * names, while attack and hit lists are keyed directly by ID. Playback goes through
 * playRandomSFXByFileNameList or a direct call to App.Instance.Sound.Fx.Play; hit names and skill
 * sets are only returned for the caller to use.
 */
using UnityEngine;
using System.Collections.Generic;

// 야수 동작 관련 효과음 처리
public class BeastSound
{
	// 걸음걸이 효과음 종류 식별자
	public enum eFootStepType
	{
		/// <summary>
		/// Values count up from 0 in declaration order, so FootStepA is 0, FlappingA is 7,
		/// FlappingB is 8 and None is 9.
		/// </summary>
		FootStepA = 0,
		FootStepB,
		FootStepC,
		FootStepD_KingCalamity,
		FootStepE_KingGrave,
		FootStepF_GodTaren,
		FootStepG_GodMagic,

		/// <summary>
		/// The flapping kinds go through the same footstep path as the walking kinds:
		/// PlayFootStepSFX resolves them the same way and plays them at the same Low priority.
		/// </summary>
		FlappingA,
		FlappingB,

		/// <summary>
		/// None has no entry in footStepFileNames. PlayFootStepSFX returns before the second lookup
		/// for it, so an ID mapped to None plays no footstep and does not throw.
		/// </summary>
		None,
	}
	/// <summary>
	/// First hop of the footstep lookup, from beast ID to footstep kind. Several IDs share one
	/// kind, so changing a kind's names in initFootStepFileNames changes the sound of every ID
	/// mapped to that kind.
	/// </summary>
	Dictionary<int, eFootStepType> footSteps = new Dictionary<int, BeastSound.eFootStepType>(); // 각 야수(별자리)의 걸음걸이 효과음 종류
	/// <summary>
	/// Second hop of the footstep lookup, from footstep kind to its candidate names; one name is
	/// picked at random for each step. Every kind registered here has three names.
	/// </summary>
	Dictionary<eFootStepType, List<string>> footStepFileNames = new Dictionary<eFootStepType, List<string>>();	// 걸음 종류별 파일 이름들
	/// <summary>
	/// The size of each list matters. The random path picks among all entries, but the left/right
	/// path in PlayAttackSFX reads only indices 0 and 1, so any list reached through that path
	/// needs at least two entries.
	/// </summary>
	Dictionary<int, List<string>> attackFileNames = new Dictionary<int, List<string>>();	// 각 야수(별자리) 공격 효과음 리스트. 이 안에서 랜덤 재생
	/// <summary>
	/// GetNormalAttackHitSFXName returns these lists unchanged. Some IDs hold three empty strings
	/// rather than names, and this class never interprets them.
	/// </summary>
	Dictionary<int, List<string>> attackHitFileNames = new Dictionary<int, List<string>>();  // 각 야수(별자리) 공격 hit 효과음 리스트
	/// <summary>
	/// This is the only table read behind a ContainsKey check, so a skill with no entry yields null
	/// rather than an exception.
	/// </summary>
	Dictionary<eSkillType, SkillSoundSet> skillSetFileNames = new Dictionary<eSkillType, SkillSoundSet>();


	/// <summary>
	/// Leaves every table empty; Initialize must run before any lookup.
	/// </summary>
	public BeastSound()
	{
	}

	// Key 할당
	public void Initialize()
	{
		   // Each init method fills only its own dictionary, so the order of these calls does not
		   // matter. Dictionary.Add throws ArgumentException on a duplicate key, so a second
		   // Initialize on the same instance throws at the first Add in initAttackFileNames, and
		   // the tables stay as the first call filled them.
		   initAttackFileNames();
		   initAttackHitFileNames();
		   // PlayFootStepSFX needs both this table and the one filled by initFootStepFileNames;
		   // either one alone leaves its lookups throwing.
		   initFootStepTypeByBeastID();
		   initFootStepFileNames();
		   initSkillActiveFileNames();
	}
	void initSkillActiveFileNames()
	{
		// Most skills get only a main name through the one-argument constructor, and some also get
		// a list of extra names. One main name can serve several skills: Battle_Beast_Skill_A is
		// used for Rush, StrongFist and RushAttack.
		skillSetFileNames.Add(eSkillType.Rush, new SkillSoundSet("Battle_Beast_Skill_A"));
		skillSetFileNames.Add(eSkillType.ElectricWave, new SkillSoundSet("Battle_Beast_Skill_Electric"));
		skillSetFileNames.Add(eSkillType.HealSelf, new SkillSoundSet("Battle_Beast_Skill_Heal"));
		skillSetFileNames.Add(eSkillType.OffensePowerUp, new SkillSoundSet("Battle_Beast_Skill_Attackup"));
		skillSetFileNames.Add(eSkillType.CarpetBoming, new SkillSoundSet("Battle_Beast_Skill_01Z"));
		// StrongAttack, HeatStroke and Cannon each receive a separately built list holding the
		// same three Hit_A names; HeatStroke_Normal below uses the Hit_B set instead.
		skillSetFileNames.Add(eSkillType.StrongAttack, new SkillSoundSet("Battle_Beast_Skill_Mr.9", new List<string> { "Battle_Beast_Skill_Hit_A1", "Battle_Beast_Skill_Hit_A2", "Battle_Beast_Skill_Hit_A3" }));
		skillSetFileNames.Add(eSkillType.AttackGoldUp, new SkillSoundSet("Battle_Beast_Skill_Goldup"));
		// AttackGoldUp and AttackGoldUpWhole share a name, as do the No/Mu pairs below. The keys
		// must still be distinct eSkillType values, or Add throws.
		skillSetFileNames.Add(eSkillType.AttackGoldUpWhole, new SkillSoundSet("Battle_Beast_Skill_Goldup"));
		skillSetFileNames.Add(eSkillType.AttackSpeedUp, new SkillSoundSet("Battle_Beast_Skill_Speedup"));
		skillSetFileNames.Add(eSkillType.HeatStroke, new SkillSoundSet("Battle_Beast_Skill_B", new List<string> { "Battle_Beast_Skill_Hit_A1", "Battle_Beast_Skill_Hit_A2", "Battle_Beast_Skill_Hit_A3" }));
		skillSetFileNames.Add(eSkillType.Cannon, new SkillSoundSet("Battle_Beast_Skill_C", new List<string> { "Battle_Beast_Skill_Hit_A1", "Battle_Beast_Skill_Hit_A2", "Battle_Beast_Skill_Hit_A3" }));
		// StrongFist_Normal and AttackGoldUpWhole_Normal pass one-element extra lists, unlike the
		// three-element lists used by the other skills.
		skillSetFileNames.Add(eSkillType.StrongFist_Normal, new SkillSoundSet("Battle_Beast_Skill_Husler", new List<string> { "Battle_Beast_Skill_Hit_Stone" }));
		skillSetFileNames.Add(eSkillType.AttackGoldUpWhole_Normal, new SkillSoundSet("Battle_Beast_Skill_Missile", new List<string> { "Battle_Beast_Skill_Hit_Missile" }));
		skillSetFileNames.Add(eSkillType.StrongFist, new SkillSoundSet("Battle_Beast_Skill_A"));
		skillSetFileNames.Add(eSkillType.HealSelf_OnAttack, new SkillSoundSet("Battle_Beast_Skill_Heal2"));
		skillSetFileNames.Add(eSkillType.HeatStroke_Normal, new SkillSoundSet("Battle_Beast_Skill_Wind", new List<string> { "Battle_Beast_Skill_Hit_B1", "Battle_Beast_Skill_Hit_B2", "Battle_Beast_Skill_Hit_B3" }));
		skillSetFileNames.Add(eSkillType.HealWhole, new SkillSoundSet("Battle_Beast_Skill_Heal2"));
		skillSetFileNames.Add(eSkillType.OffensePowerUpWhole, new SkillSoundSet("Battle_Beast_Skill_Attackup"));
		skillSetFileNames.Add(eSkillType.ThunderDrop, new SkillSoundSet("Battle_Beast_Skill_Electric2"));
		skillSetFileNames.Add(eSkillType.BoneRain, new SkillSoundSet("Battle_Beast_Skill_Ice"));
		skillSetFileNames.Add(eSkillType.LaserBeam, new SkillSoundSet("Battle_Beast_Skill_Gaze"));
		skillSetFileNames.Add(eSkillType.PrickleRise, new SkillSoundSet("Battle_Beast_Skill_PrickleRise"));
		skillSetFileNames.Add(eSkillType.PrickleDrop, new SkillSoundSet("Battle_Beast_Skill_PrickleRise"));
		skillSetFileNames.Add(eSkillType.BatCyclone, new SkillSoundSet("Battle_Beast_Skill_Wind"));
		skillSetFileNames.Add(eSkillType.TurtlePrickle, new SkillSoundSet("Battle_Beast_Skill_Ice"));
		skillSetFileNames.Add(eSkillType.BuckshotMissileNo, new SkillSoundSet("Battle_Beast_Skill_Buckshot"));
		skillSetFileNames.Add(eSkillType.BuckshotMissileMu, new SkillSoundSet("Battle_Beast_Skill_Buckshot"));
		skillSetFileNames.Add(eSkillType.BeamRainNo, new SkillSoundSet("Battle_Beast_Skill_BeamRain"));
		skillSetFileNames.Add(eSkillType.BeamRainMu, new SkillSoundSet("Battle_Beast_Skill_BeamRain"));
		skillSetFileNames.Add(eSkillType.GatlingGunNo, new SkillSoundSet("Battle_Beast_Skill_GatlingGun"));
		skillSetFileNames.Add(eSkillType.GatlingGunMu, new SkillSoundSet("Battle_Beast_Skill_GatlingGun"));
		skillSetFileNames.Add(eSkillType.SlashNo, new SkillSoundSet("Battle_Beast_Skill_SlashNo"));
		skillSetFileNames.Add(eSkillType.SlashMu, new SkillSoundSet("Battle_Beast_Skill_SlashMu"));
		skillSetFileNames.Add(eSkillType.ThunderRadiationNo, new SkillSoundSet("Battle_Beast_Skill_ThunderRadiation"));
		skillSetFileNames.Add(eSkillType.ThunderRadiationMu, new SkillSoundSet("Battle_Beast_Skill_ThunderRadiation"));
		skillSetFileNames.Add(eSkillType.SwordFlappingNo, new SkillSoundSet("Battle_Beast_Skill_SwordFlapping"));
		skillSetFileNames.Add(eSkillType.SwordFlappingMu, new SkillSoundSet("Battle_Beast_Skill_SwordFlapping"));
		skillSetFileNames.Add(eSkillType.EnergyWave, new SkillSoundSet("Battle_Beast_Skill_EnergyWave"));
		skillSetFileNames.Add(eSkillType.RushAttack, new SkillSoundSet("Battle_Beast_Skill_A"));

	}
	// 일반 공격 hit 이펙트에 해당하는 몬스터별 효과음 지정
	void initAttackHitFileNames()
	{
		// Entries come in pairs of consecutive IDs ending in 0 and 1. Both IDs of a pair get
		// identical lists here, in initAttackFileNames and in initFootStepTypeByBeastID. An ID
		// registered in one table but missing from another throws when it is looked up in the
		// table that lacks it.
		attackHitFileNames.Add(1000010, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000011, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000020, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000021, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000030, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000031, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000040, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000041, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000050, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000051, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000060, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000061, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000070, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000071, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000080, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000081, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000090, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000091, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000100, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000101, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000110, new List<string> { "Battle_Beast_LongAttack_Hit_B1", "Battle_Beast_LongAttack_Hit_B2", "Battle_Beast_LongAttack_Hit_B3" });
		attackHitFileNames.Add(1000111, new List<string> { "Battle_Beast_LongAttack_Hit_B1", "Battle_Beast_LongAttack_Hit_B2", "Battle_Beast_LongAttack_Hit_B3" });

		attackHitFileNames.Add(1000120, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000121, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000130, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000131, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000140, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000141, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000150, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000151, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000160, new List<string> { "Battle_Beast_LongAttack_Hit_B1", "Battle_Beast_LongAttack_Hit_B2", "Battle_Beast_LongAttack_Hit_B3" });
		attackHitFileNames.Add(1000161, new List<string> { "Battle_Beast_LongAttack_Hit_B1", "Battle_Beast_LongAttack_Hit_B2", "Battle_Beast_LongAttack_Hit_B3" });

		attackHitFileNames.Add(1000170, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000171, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000180, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000181, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000190, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000191, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		// The C hit set goes to the 1000200, 1000290 and 1000340 pairs, which are the same pairs
		// whose attack list is the LongAttack_D set.
		attackHitFileNames.Add(1000200, new List<string> { "Battle_Beast_LongAttack_Hit_C1", "Battle_Beast_LongAttack_Hit_C2", "Battle_Beast_LongAttack_Hit_C3" });
		attackHitFileNames.Add(1000201, new List<string> { "Battle_Beast_LongAttack_Hit_C1", "Battle_Beast_LongAttack_Hit_C2", "Battle_Beast_LongAttack_Hit_C3" });

		attackHitFileNames.Add(1000210, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000211, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000220, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000221, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000230, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000231, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000240, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000241, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000250, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000251, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000260, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });
		attackHitFileNames.Add(1000261, new List<string> { "Battle_Beast_LongAttack_Hit_A1", "Battle_Beast_LongAttack_Hit_A2", "Battle_Beast_LongAttack_Hit_A3" });

		attackHitFileNames.Add(1000270, new List<string> { "Battle_Beast_LongAttack_Hit_B1", "Battle_Beast_LongAttack_Hit_B2", "Battle_Beast_LongAttack_Hit_B3" });
		attackHitFileNames.Add(1000271, new List<string> { "Battle_Beast_LongAttack_Hit_B1", "Battle_Beast_LongAttack_Hit_B2", "Battle_Beast_LongAttack_Hit_B3" });

		attackHitFileNames.Add(1000280, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000281, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000290, new List<string> { "Battle_Beast_LongAttack_Hit_C1", "Battle_Beast_LongAttack_Hit_C2", "Battle_Beast_LongAttack_Hit_C3" });
		attackHitFileNames.Add(1000291, new List<string> { "Battle_Beast_LongAttack_Hit_C1", "Battle_Beast_LongAttack_Hit_C2", "Battle_Beast_LongAttack_Hit_C3" });

		attackHitFileNames.Add(1000300, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000301, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000310, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000311, new List<string> { string.Empty, string.Empty, string.Empty });

		attackHitFileNames.Add(1000320, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000321, new List<string> { string.Empty, string.Empty, string.Empty });

		// The same name appears three times, so a caller gets that name whichever index it reads.
		attackHitFileNames.Add(1000330, new List<string> { "Battle_Beast_Fly_Hit_Planet", "Battle_Beast_Fly_Hit_Planet", "Battle_Beast_Fly_Hit_Planet" });
		attackHitFileNames.Add(1000331, new List<string> { "Battle_Beast_Fly_Hit_Planet", "Battle_Beast_Fly_Hit_Planet", "Battle_Beast_Fly_Hit_Planet" });

		attackHitFileNames.Add(1000340, new List<string> { "Battle_Beast_LongAttack_Hit_C1", "Battle_Beast_LongAttack_Hit_C2", "Battle_Beast_LongAttack_Hit_C3" });
		attackHitFileNames.Add(1000341, new List<string> { "Battle_Beast_LongAttack_Hit_C1", "Battle_Beast_LongAttack_Hit_C2", "Battle_Beast_LongAttack_Hit_C3" });

		attackHitFileNames.Add(1000350, new List<string> { string.Empty, string.Empty, string.Empty });
		attackHitFileNames.Add(1000351, new List<string> { string.Empty, string.Empty, string.Empty });
	}
	// 일반 공격 시전 효과음에 해당하는 몬스터별 효과음 지정
	void initAttackFileNames()
	{
		// These IDs share Attack1 to Attack3. Random.Range picks uniformly, so each name has about
		// a one-in-three chance on every attack that takes the random path.
		attackFileNames.Add(1000010, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000011, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000020, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000021, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000030, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });
		attackFileNames.Add(1000031, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });

		attackFileNames.Add(1000040, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });
		attackFileNames.Add(1000041, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });

		attackFileNames.Add(1000050, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000051, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000060, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });
		attackFileNames.Add(1000061, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });

		attackFileNames.Add(1000070, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000071, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000080, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });
		attackFileNames.Add(1000081, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });

		attackFileNames.Add(1000090, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000091, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000100, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000101, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000110, new List<string> { "Battle_Beast_LongAttack_C1", "Battle_Beast_LongAttack_C2", "Battle_Beast_LongAttack_C3" });
		attackFileNames.Add(1000111, new List<string> { "Battle_Beast_LongAttack_C1", "Battle_Beast_LongAttack_C2", "Battle_Beast_LongAttack_C3" });

		attackFileNames.Add(1000120, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });
		attackFileNames.Add(1000121, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });

		attackFileNames.Add(1000130, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000131, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000140, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000141, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000150, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });
		attackFileNames.Add(1000151, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });

		attackFileNames.Add(1000160, new List<string> { "Battle_Beast_LongAttack_C1", "Battle_Beast_LongAttack_C2", "Battle_Beast_LongAttack_C3" });
		attackFileNames.Add(1000161, new List<string> { "Battle_Beast_LongAttack_C1", "Battle_Beast_LongAttack_C2", "Battle_Beast_LongAttack_C3" });

		attackFileNames.Add(1000170, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000171, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000180, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000181, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000190, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });
		attackFileNames.Add(1000191, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });

		attackFileNames.Add(1000200, new List<string> { "Battle_Beast_LongAttack_D1", "Battle_Beast_LongAttack_D2", "Battle_Beast_LongAttack_D3" });
		attackFileNames.Add(1000201, new List<string> { "Battle_Beast_LongAttack_D1", "Battle_Beast_LongAttack_D2", "Battle_Beast_LongAttack_D3" });

		attackFileNames.Add(1000210, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000211, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000220, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000221, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000230, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });
		attackFileNames.Add(1000231, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });

		attackFileNames.Add(1000240, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });
		attackFileNames.Add(1000241, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });

		attackFileNames.Add(1000250, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000251, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000260, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });
		attackFileNames.Add(1000261, new List<string> { "Battle_Beast_LongAttack_B1", "Battle_Beast_LongAttack_B2", "Battle_Beast_LongAttack_B3" });

		attackFileNames.Add(1000270, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });
		attackFileNames.Add(1000271, new List<string> { "Battle_Beast_LongAttack_A1", "Battle_Beast_LongAttack_A2", "Battle_Beast_LongAttack_A3" });

		attackFileNames.Add(1000280, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000281, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		attackFileNames.Add(1000290, new List<string> { "Battle_Beast_LongAttack_D1", "Battle_Beast_LongAttack_D2", "Battle_Beast_LongAttack_D3" });
		attackFileNames.Add(1000291, new List<string> { "Battle_Beast_LongAttack_D1", "Battle_Beast_LongAttack_D2", "Battle_Beast_LongAttack_D3" });

		attackFileNames.Add(1000300, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });
		attackFileNames.Add(1000301, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Attack2", "Battle_Beast_Attack3" });

		// This list holds only two names. If the tanker/close check in PlayAttackSFX is true for
		// this ID, a Left attack plays the Drill name at index 0 and any other hand plays the
		// ThreePunch name at index 1; otherwise one of the two is picked at random.
		attackFileNames.Add(1000310, new List<string> { "Battle_Beast_Attack_GodTaren_1_Drill", "Battle_Beast_Attack_GodTaren_2_ThreePunch" });
		attackFileNames.Add(1000311, new List<string> { "Battle_Beast_Attack_GodTaren_1_Drill", "Battle_Beast_Attack_GodTaren_2_ThreePunch" });

		// Same two-name layout as the entries above, with Drill at index 0 for Left and Punch at
		// index 1 for any other hand.
		attackFileNames.Add(1000320, new List<string> { "Battle_Beast_Attack_GodMagic_1_Drill", "Battle_Beast_Attack_GodMagic_2_Punch" });
		attackFileNames.Add(1000321, new List<string> { "Battle_Beast_Attack_GodMagic_1_Drill", "Battle_Beast_Attack_GodMagic_2_Punch" });

		// Three identical names, so the random pick in playRandomSFXByFileNameList yields the same
		// name whether the index comes out 0, 1 or 2.
		attackFileNames.Add(1000330, new List<string> { "Battle_Beast_Fly_Attack_Planet", "Battle_Beast_Fly_Attack_Planet", "Battle_Beast_Fly_Attack_Planet" });
		attackFileNames.Add(1000331, new List<string> { "Battle_Beast_Fly_Attack_Planet", "Battle_Beast_Fly_Attack_Planet", "Battle_Beast_Fly_Attack_Planet" });

		attackFileNames.Add(1000340, new List<string> { "Battle_Beast_LongAttack_D1", "Battle_Beast_LongAttack_D2", "Battle_Beast_LongAttack_D3" });
		attackFileNames.Add(1000341, new List<string> { "Battle_Beast_LongAttack_D1", "Battle_Beast_LongAttack_D2", "Battle_Beast_LongAttack_D3" });

		// Mixes an attack name with Battle_Beast_Skill_B, which is also HeatStroke's main skill
		// name. With two entries, indices 0 and 1 exist for both paths of PlayAttackSFX.
		attackFileNames.Add(1000350, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Skill_B" });
		attackFileNames.Add(1000351, new List<string> { "Battle_Beast_Attack1", "Battle_Beast_Skill_B" });
	}
	// 몬스터 별자리 ID 에 대한 걸음걸이 효과음 지정
	void initFootStepTypeByBeastID()
	{
		// Every ID that reaches PlayFootStepSFX needs an entry here, because that method reads
		// this table with the indexer. An unlisted ID throws; it does not fall back to None.
		footSteps.Add(1000010, eFootStepType.FootStepA);
		footSteps.Add(1000011, eFootStepType.FootStepA);

		footSteps.Add(1000020, eFootStepType.FootStepA);
		footSteps.Add(1000021, eFootStepType.FootStepA);

		// These IDs get a flapping kind instead of a walking one, but they are played through the
		// same footstep path.
		footSteps.Add(1000030, eFootStepType.FlappingA);
		footSteps.Add(1000031, eFootStepType.FlappingA);

		footSteps.Add(1000040, eFootStepType.FootStepB);
		footSteps.Add(1000041, eFootStepType.FootStepB);

		footSteps.Add(1000050, eFootStepType.FootStepA);
		footSteps.Add(1000051, eFootStepType.FootStepA);

		footSteps.Add(1000060, eFootStepType.FlappingA);
		footSteps.Add(1000061, eFootStepType.FlappingA);

		footSteps.Add(1000070, eFootStepType.FootStepA);
		footSteps.Add(1000071, eFootStepType.FootStepA);

		footSteps.Add(1000080, eFootStepType.FootStepB);
		footSteps.Add(1000081, eFootStepType.FootStepB);

		footSteps.Add(1000090, eFootStepType.FootStepA);
		footSteps.Add(1000091, eFootStepType.FootStepA);

		footSteps.Add(1000100, eFootStepType.FootStepA);
		footSteps.Add(1000101, eFootStepType.FootStepA);

		footSteps.Add(1000110, eFootStepType.FootStepB);
		footSteps.Add(1000111, eFootStepType.FootStepB);

		footSteps.Add(1000120, eFootStepType.FlappingB);
		footSteps.Add(1000121, eFootStepType.FlappingB);

		footSteps.Add(1000130, eFootStepType.FootStepA);
		footSteps.Add(1000131, eFootStepType.FootStepA);

		footSteps.Add(1000140, eFootStepType.FootStepA);
		footSteps.Add(1000141, eFootStepType.FootStepA);

		footSteps.Add(1000150, eFootStepType.FlappingA);
		footSteps.Add(1000151, eFootStepType.FlappingA);

		footSteps.Add(1000160, eFootStepType.FootStepB);
		footSteps.Add(1000161, eFootStepType.FootStepB);

		footSteps.Add(1000170, eFootStepType.FootStepA);
		footSteps.Add(1000171, eFootStepType.FootStepA);

		footSteps.Add(1000180, eFootStepType.FootStepA);
		footSteps.Add(1000181, eFootStepType.FootStepA);

		footSteps.Add(1000190, eFootStepType.FlappingA);
		footSteps.Add(1000191, eFootStepType.FlappingA);

		footSteps.Add(1000200, eFootStepType.FootStepB);
		footSteps.Add(1000201, eFootStepType.FootStepB);

		footSteps.Add(1000210, eFootStepType.FootStepC);
		footSteps.Add(1000211, eFootStepType.FootStepC);

		footSteps.Add(1000220, eFootStepType.FootStepC);
		footSteps.Add(1000221, eFootStepType.FootStepC);

		footSteps.Add(1000230, eFootStepType.FootStepC);
		footSteps.Add(1000231, eFootStepType.FootStepC);

		footSteps.Add(1000240, eFootStepType.FlappingA);
		footSteps.Add(1000241, eFootStepType.FlappingA);

		footSteps.Add(1000250, eFootStepType.FootStepC);
		footSteps.Add(1000251, eFootStepType.FootStepC);

		footSteps.Add(1000260, eFootStepType.FootStepB);
		footSteps.Add(1000261, eFootStepType.FootStepB);

		footSteps.Add(1000270, eFootStepType.FlappingA);
		footSteps.Add(1000271, eFootStepType.FlappingA);

		footSteps.Add(1000280, eFootStepType.FootStepA);
		footSteps.Add(1000281, eFootStepType.FootStepA);

		// Named kinds are not tied to a single ID: the 1000290 and 1000340 pairs both use
		// FootStepD_KingCalamity.
		footSteps.Add(1000290, eFootStepType.FootStepD_KingCalamity);
		footSteps.Add(1000291, eFootStepType.FootStepD_KingCalamity);

		footSteps.Add(1000300, eFootStepType.FootStepE_KingGrave);
		footSteps.Add(1000301, eFootStepType.FootStepE_KingGrave);

		footSteps.Add(1000310, eFootStepType.FootStepF_GodTaren);
		footSteps.Add(1000311, eFootStepType.FootStepF_GodTaren);

		footSteps.Add(1000320, eFootStepType.FootStepG_GodMagic);
		footSteps.Add(1000321, eFootStepType.FootStepG_GodMagic);

		footSteps.Add(1000330, eFootStepType.FlappingA);
		footSteps.Add(1000331, eFootStepType.FlappingA);

		footSteps.Add(1000340, eFootStepType.FootStepD_KingCalamity);
		footSteps.Add(1000341, eFootStepType.FootStepD_KingCalamity);

		footSteps.Add(1000350, eFootStepType.FootStepA);
		footSteps.Add(1000351, eFootStepType.FootStepA);
	}
	// 종류별 걸음걸이 효과음 파일 이름 지정
	void initFootStepFileNames()
	{
		// Every kind except None has a list here. A kind that is added to eFootStepType without a
		// line here throws in PlayFootStepSFX as soon as any ID maps to it.
		footStepFileNames.Add(eFootStepType.FootStepA, new List<string> { "Battle_Beast_FootStep_A1", "Battle_Beast_FootStep_A2", "Battle_Beast_FootStep_A3" });
		footStepFileNames.Add(eFootStepType.FootStepB, new List<string> { "Battle_Beast_FootStep_B1", "Battle_Beast_FootStep_B2", "Battle_Beast_FootStep_B3" });
		footStepFileNames.Add(eFootStepType.FootStepC, new List<string> { "Battle_Beast_FootStep_C1", "Battle_Beast_FootStep_C2", "Battle_Beast_FootStep_C3" });
		footStepFileNames.Add(eFootStepType.FootStepD_KingCalamity, new List<string> { "Battle_Beast_FootStep_D1_KingCalamity", "Battle_Beast_FootStep_D2_KingCalamity", "Battle_Beast_FootStep_D3_KingCalamity" });
		footStepFileNames.Add(eFootStepType.FootStepE_KingGrave, new List<string> { "Battle_Beast_FootStep_E1_KingGrave", "Battle_Beast_FootStep_E2_KingGrave", "Battle_Beast_FootStep_E3_KingGrave" });
		footStepFileNames.Add(eFootStepType.FootStepF_GodTaren, new List<string> { "Battle_Beast_FootStep_F1_GodTaren", "Battle_Beast_FootStep_F2_GodTaren", "Battle_Beast_FootStep_F3_GodTaren" });
		footStepFileNames.Add(eFootStepType.FootStepG_GodMagic, new List<string> { "Battle_Beast_FootStep_G1_GodMagic", "Battle_Beast_FootStep_G2_GodMagic", "Battle_Beast_FootStep_G3_GodMagic" });
		footStepFileNames.Add(eFootStepType.FlappingA, new List<string> { "Battle_Beast_Flapping_A1", "Battle_Beast_Flapping_A2", "Battle_Beast_Flapping_A3" });
		footStepFileNames.Add(eFootStepType.FlappingB, new List<string> { "Battle_Beast_Flapping_B1", "Battle_Beast_Flapping_B2", "Battle_Beast_Flapping_B3" });
	}

	// 몬스터 (별자리) ID를 넘겨 받아 발걸음 소리 재생
	public void PlayFootStepSFX(int beastID)
	{
		// Throws KeyNotFoundException for an ID missing from footSteps, including every call made
		// before Initialize.
		eFootStepType footStepType = footSteps[beastID];

		// Stops before the footStepFileNames lookup, which has no None key and would throw.
		if (footStepType == eFootStepType.None)
		{
			return;
		}

		List<string> fileNames = footStepFileNames[footStepType];
		
		// Passing true marks the call as a footstep, so it plays at Low priority. Example: an ID
		// mapped to FootStepB picks one of B1, B2 or B3 and plays it at Low.
		playRandomSFXByFileNameList(fileNames, true);
	}
	// 몬스터 (별자리) ID와 공격 손을 넘겨 받아 일반 공격 시전 소리 재생
	public void PlayAttackSFX(int beastID, eAttackHand attackHand)
	{
		// The indexer throws for an unknown ID; there is no ContainsKey guard here, unlike in
		// GetSkillSoundSet.
		List<string> fileNames = this.attackFileNames[beastID];

		// The ID alone decides which branch runs; the attackHand argument matters only when this
		// check is true.
		bool isTankerOrClose = GameHost.GameDB.isTankerOrCleseTypeByGodSeries(beastID);

		if (isTankerOrClose)
		{
			string fileName;

			// Left takes index 0, and Right or any other eAttackHand value takes index 1. On this
			// path index 2 of a three-name list is never chosen, and the list must hold at least
			// two entries.
			if ( attackHand == eAttackHand.Left )
				fileName = fileNames[0];
			else
				fileName = fileNames[1];

			// The sound plays at Normal priority, the same priority the random path uses for
			// attacks.
			App.Instance.Sound.Fx.Play(eSFX_Priority.Normal, fileName, 0.0f, false);
		}
		else
		{
			// Passing false keeps Normal priority. The hand is ignored here, and any entry in the
			// list may play.
			playRandomSFXByFileNameList(fileNames, false);
		}
	}
	// 인자로 넘어온 soundName 리스트에서 랜덤으로 하나를 골라 재생. 걸음걸이 효과음은 낮은 우선순위로 재생
	void playRandomSFXByFileNameList(List<string> fileNames, bool isFootstepSFX)
	{
		// Unity's integer Random.Range excludes the upper bound, so with three names the index is
		// 0, 1 or 2 and never Count. Every list registered in this class has two or three entries.
		int randomIndex = Random.Range(0, fileNames.Count);
		string sfxFileName = fileNames[randomIndex];

		// Priority defaults to Normal and drops to Low only for footstep calls, so attack sounds
		// always request Normal.
		eSFX_Priority priority = eSFX_Priority.Normal;
		if (isFootstepSFX)
		{
			priority = eSFX_Priority.Low;
		}

		// Same call shape as the left/right path in PlayAttackSFX, differing only in the priority
		// chosen above.
		App.Instance.Sound.Fx.Play(priority, sfxFileName, 0.0f, false);
	}

	// 몬스터 (별자리) ID에 해당하는 일반 공격 hit 사운드 태그들 리턴
	public List<string> GetNormalAttackHitSFXName(int beastID)
	{
		// Returns the stored List instance, not a copy, so any change a caller makes persists for
		// later lookups of that same ID. It affects no other ID, because each ID was given its own
		// list instance. An unknown ID throws.
		List<string> hitHFXNames = this.attackHitFileNames[beastID];

		return hitHFXNames;
	}

	// 전투스킬(액티브 스킬) 시전 사운드 배열 리턴
	public SkillSoundSet GetSkillSoundSet(eSkillType skillType)
	{
		// A missing skill returns null instead of throwing, so callers need a null check. This
		// covers any eSkillType not listed in initSkillActiveFileNames and every call made before
		// Initialize.
		if (skillSetFileNames.ContainsKey(skillType) == false)
		{
			return null;
		}

		// Returns the stored SkillSoundSet instance, so every caller that asks for the same skill
		// receives the same object.
		return skillSetFileNames[skillType];
	}
}
