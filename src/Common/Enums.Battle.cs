/// <summary>
/// Declares the battle enumerations and lane constants for stages, maps, units, skills,
/// projectiles, supply boxes and support fire. Members without an explicit value count up from 0 in
/// declaration order, so inserting or moving one renumbers every later member; eBehaviorState and
/// eAttackHand end with aliases that repeat an earlier value.
/// </summary>
public enum eRangePivot { Left, Center, Right, Front }

public enum eStageChangeType
{
    None, BattleStart, Clear, ClearFail, JumpForward, JumpBackward, Ending, FirstTimeAllStageClear,
    CheatAdd10Stage, CheatAdd100Stage
}

public enum eBattleStageState
{
    /// <summary>
    /// From JumpForward (4) to Cheat100Stage (9) these values line up with eStageChangeType's
    /// JumpForward to CheatAdd100Stage, so a numeric cast pairs them; the first four members
    /// correspond by value only, not by name, and CheatClearFail (10) has no counterpart.
    /// </summary>
    WreckDeath, LastBossDeath, BeastEscape, ForceClear, JumpForward, JumpBackward, Ending, FirstTimeAllStageClear,
    Cheat10Stage, Cheat100Stage, CheatClearFail
}

// Cast from the zone index 0..3.
public enum eBattleZone { BattleZone1, BattleZone2, BattleZone3, BattleZone4 }

public enum eSpawnArea { None, Wreck, Prob, FrontTroop, BehindTroop }

public enum eSpawnObjectSize { }

// The first five follow the map type numbers of GameData.GetMapTypeById.
public enum eMapType { AnyWhere, Field, EnterCity, City, LeaveCity, Boss }

public enum eMapTheme { Earth, Universe, Space, Evil }

public enum eMapDistanceType { Closest, BattleMap, BehindBattleMap, Far, Farthest }

public enum eCameraActType { Move, ZoomInOut, Transfer }

public enum eBehaviorState
{
    ToMove_Spawn, ToMove_CloseMove, ToMove_LongMove, ToMove_CloseAttack, ToMove_LongAttack, ToMove_Escape,
    ToMove_WreckDamage, ToMove_WreckDestroy, ToMove_Skill_Attack, ToMove_Skill_Rush_Start, ToMove_Skill_Rush_Doing,
    ToMove_Skill_Lethal_Slash, ToMove_Skill_Conqueror_Whim,
    ToZoom_Move, ToZoom_Attack,
    ToZoomOut_Boss, ToZoomOut_Skill_Lethal_Slash, ToZoomOut_Skill_Conqueror_Whim,
    /// <summary>
    /// Move_Default equals ToMove_CloseMove (1) and Move_Fly equals ToMove_LongMove (2); with
    /// shared values, ToString may give either name.
    /// </summary>
    Move_Default = ToMove_CloseMove, Move_Fly = ToMove_LongMove
}

// Lane numbers for the int indexer of BattleLaneHandler.
public static class eTroopLane
{
    /// <summary>
    /// No constant is named for lane 1.
    /// </summary>
    public const int LaneA = 0;
    public const int LaneC = 2;
}

public enum ePawnState
{
    /// <summary>
    /// Battle_Spawn is 0 through Battle_Death at 10, so the lobby states begin at Lobby_Spawn = 11.
    /// </summary>
    Battle_Spawn, Battle_Idle, Battle_Move, Battle_Attack, Battle_AfterAttack, Battle_Skill, Battle_AfterSkill,
    Battle_ForceIdle, Battle_Escape, Battle_Destroying, Battle_Death,
    Lobby_Spawn, Lobby_Idle, Lobby_Stroll, Lobby_Picked, Lobby_OutFence, Lobby_Paused
}

public enum eSkillType
{
    NoSkill, Rush, AttackGoldUp, AttackGoldUpWhole, OffensePowerUp, OffensePowerUpWhole, AttackSpeedUp,
    HealSelf, HealWhole, HealSelf_OnAttack,
    CarpetBoming, ElectricWave, SonicBoom, Cyclone, ThrowBolt, ThrowRock, ThunderDrop, PowerWave, StrongFist,
    BoneRain, FireMissile, LaserBeam, PrickleRise, PrickleDrop, BatCyclone, TurtlePrickle,
    BuckshotMissileNo, BuckshotMissileMu, BeamRainNo, BeamRainMu, GatlingGunNo, GatlingGunMu, SlashNo, SlashMu,
    ThunderRadiationNo, ThunderRadiationMu, SwordFlappingNo, SwordFlappingMu, EnergyWave, RushAttack,
    StrongAttack, HeatStroke, Cannon, StrongFist_Normal, AttackGoldUpWhole_Normal, HeatStroke_Normal
}

public enum eSkillActTermsType { None, Attack, Move }

public enum eAfterSkillType { None, RushAttack }

// Left is the sound side of the OnAttackA hit.
public enum eAttackHand
{
    OnAttackA,
    OnAttackB,
    Left = OnAttackA
}

public enum eBeastRole { Tank, Close, Long, Fly }

public enum eBuffState { Idle }

public enum eTroopFire { Normal, Missile }

public enum eTroopRole { Ground, Fly }

public enum eTroopSize { }

// Attack_A = 0, Attack_B = 1 are BossSkillData keys; names are the animation triggers.
public enum EBossSkillType { Attack_A, Attack_B }

// Values index the boss's fire spawns.
public enum eBossParkingTowerLauncher { FirstFloor1, FirstFloor2, SecondFloor1, SecondFloor2, ThirdFloor1, ThirdFloor2 }

public enum eProjectileType
{
    /// <summary>
    /// None is 0, the value of an unset field.
    /// </summary>
    None,
    Beast_TankerAndClose, Beast_Long, Beast_Fly, Beast_TankerAndClose_GodSeries, Beast_MechaKaijuBreath,
    /// <summary>
    /// The Skill_ members do not follow eSkillType's order (Skill_SonicBoom is 6 here,
    /// eSkillType.SonicBoom is 12), so a numeric cast between the two enums would pair the wrong
    /// skills.
    /// </summary>
    Skill_SonicBoom, Skill_ThunderDrop, Skill_ThrowBolt, Skill_ThrowRock, Skill_CarpetBoming, Skill_Cyclone,
    Skill_ElectricWave, Skill_PowerWave, Skill_StrongFist, Skill_BoneRain, Skill_FireMissile, Skill_LaserBeam,
    Skill_PrickleRise, Skill_PrickleDrop, Skill_BatCyclone, Skill_TurtlePrickle, Skill_BuckshotMissile,
    Skill_BeamRain, Skill_GatlingGun, Skill_SlashNo, Skill_SlashMu, Skill_ThunderRadiationNo,
    Skill_ThunderRadiationMu, Skill_SwordFlappingNo, Skill_SwordFlappingMu, Skill_EnergyWave,
    /// <summary>
    /// DropFire, Healer and Attacker keep eSupportFire's order, at 32, 33 and 34.
    /// </summary>
    SupportFire_DropFire, SupportFire_Healer, SupportFire_Attacker,
    SupplyBox_Meteor,
    Troop_Missile, Troop_Missile_BySpace, Troop_Missile_ByEvil,
    BossGeneral_Missile, BossGeneral_Missile_Back
}

public enum eSupplyBoxType { Gold, SuperGold, Meat, Candy, BeastHeal, BeastSuperHeal, SpeedUp, Meteo, Ads }

public enum eSupplyBoxState { NotAppear, NotActive, Active, Touched, ArrivedFinishPos }

// Index of the support fire button (A, B, C).
public enum eSupportFire { DropFire, Healer, Attacker }

public enum eSupportFireBattlerState { Spawn, Idle, Move, DoAct, ExitBattle }

public enum eSupportFireDir { Left, Right }
