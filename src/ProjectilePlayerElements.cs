/*
 * Holds one asset's worth of projectile references for beast attacks, beast skills, boss fights,
 * support fire, supply boxes and troops, each set by hand in the Inspector and read through a
 * matching get-only property. The asset does no work of its own: callers pick a property, and a
 * slot left unassigned returns null. Header and Space attributes only shape the Inspector layout
 * and change nothing at runtime.
 */
using UnityEngine;

/// <summary>
/// 게임에서 각 상황별마다 사용하는 발사체 저장하는 데이터베이스
/// </summary>
public class ProjectilePlayerElements : ScriptableObject {

    // Beast의 일반 공격 발사체
    [Space(10)]
    [Header("괴수 일반 공격 발사체")]
    [Space(5)]

    [SerializeField] private ProjectilePlayer beast_TankerAndClose;

    /// <summary>
    /// Each numbered Laser slot is its own reference, so assigning one does not fill the others.
    /// The Fly group below repeats the element set but stops at Laser2.
    /// </summary>
    [SerializeField] private ProjectilePlayer beast_Long_Poison;
    [SerializeField] private ProjectilePlayer beast_Long_Energy;
    [SerializeField] private ProjectilePlayer beast_Long_Wind;
    [SerializeField] private ProjectilePlayer beast_Long_Fire;
    [SerializeField] private ProjectilePlayer beast_Long_Normal;
    [SerializeField] private ProjectilePlayer beast_Long_Laser;
    [SerializeField] private ProjectilePlayer beast_Long_Laser2;
    [SerializeField] private ProjectilePlayer beast_Long_Laser3;

    /// <summary>
    /// Fly slots are separate fields from the Long ones with the same elements, so a prefab used
    /// for both must be assigned twice.
    /// </summary>
    [SerializeField] private ProjectilePlayer beast_Fly_Poison;
    [SerializeField] private ProjectilePlayer beast_Fly_Energy;
    [SerializeField] private ProjectilePlayer beast_Fly_Wind;
    [SerializeField] private ProjectilePlayer beast_Fly_Fire;
    [SerializeField] private ProjectilePlayer beast_Fly_Normal;
    [SerializeField] private ProjectilePlayer beast_Fly_Laser;
    [SerializeField] private ProjectilePlayer beast_Fly_Laser2;

    /// <summary>
    /// The Planet pair belongs to the Fly group by name only; nothing here ties it to the elemental
    /// Fly slots.
    /// </summary>
    [SerializeField] private ProjectilePlayer beast_Fly_Planet;
    [SerializeField] private ProjectilePlayer beast_Fly_Planet2;

    /// <summary>
    /// Kept apart from beast_TankerAndClose, so callers choose between the two themselves.
    /// </summary>
    [SerializeField] private ProjectilePlayer beast_TankerAndClose_GodSeries;

    /// <summary>
    /// This single slot closes the beast attack fields, and its property comes after the GodSeries
    /// one, matching field order.
    /// </summary>
    [SerializeField] private ProjectilePlayer beast_MechaKaijuBreath;

    /// <summary>
    /// Nothing in this class writes the fields, and every property is a get-only expression body,
    /// so values come only from the serialized asset.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Beast_TankerAndClose => beast_TankerAndClose;

    /// <summary>
    /// Each property adds a ProjectilePlayer_ prefix and capitalizes the field name, one property
    /// per field.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Poison => beast_Long_Poison;
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Energy => beast_Long_Energy;
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Wind => beast_Long_Wind;
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Fire => beast_Long_Fire;
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Normal => beast_Long_Normal;
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Laser => beast_Long_Laser;
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Laser2 => beast_Long_Laser2;
    public ProjectilePlayer ProjectilePlayer_Beast_Long_Laser3 => beast_Long_Laser3;

    /// <summary>
    /// Fly properties mirror the Fly fields in the same order as the Long block above.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Poison => beast_Fly_Poison;
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Energy => beast_Fly_Energy;
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Wind => beast_Fly_Wind;
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Fire => beast_Fly_Fire;
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Normal => beast_Fly_Normal;
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Laser => beast_Fly_Laser;
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Laser2 => beast_Fly_Laser2;

    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Planet => beast_Fly_Planet;
    public ProjectilePlayer ProjectilePlayer_Beast_Fly_Planet2 => beast_Fly_Planet2;

    public ProjectilePlayer ProjectilePlayer_Beast_TankerAndClose_GodSeries => beast_TankerAndClose_GodSeries;
    /// <summary>
    /// This is the last beast attack accessor. The skill header below attaches to skill_SonicBoom,
    /// the next serialized field, because Unity decorator attributes bind to the field that follows
    /// them.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Beast_MechaKaijuBreath => beast_MechaKaijuBreath;
    
    // Beast의 스킬 발사체
    [Space(10)]
    [Header("괴수 스킬 발사체")]
    [Space(5)]

    [SerializeField] private ProjectilePlayer skill_SonicBoom;
    /// <summary>
    /// Most skills come as a base slot plus a numbered variant; ThrowRock, CarpetBoming, PowerWave,
    /// PrickleRise, PrickleDrop and EnergyWave have single slots.
    /// </summary>
    [SerializeField] private ProjectilePlayer skill_SonicBoom2;

    /// <summary>
    /// A numbered variant such as ThunderDrop2 is a separate reference that stays null until
    /// assigned; no property falls back to the base slot.
    /// </summary>
    [SerializeField] private ProjectilePlayer skill_ThunderDrop;
    [SerializeField] private ProjectilePlayer skill_ThunderDrop2;

    [SerializeField] private ProjectilePlayer skill_Cyclone;
    [SerializeField] private ProjectilePlayer skill_Cyclone2;

    [SerializeField] private ProjectilePlayer skill_ThrowRock;

    [SerializeField] private ProjectilePlayer skill_ThrowBolt;
    [SerializeField] private ProjectilePlayer skill_ThrowBolt2;

    [SerializeField] private ProjectilePlayer skill_CarpetBoming;

    [SerializeField] private ProjectilePlayer skill_ElectricWave;
    [SerializeField] private ProjectilePlayer skill_ElectricWave2;
    [SerializeField] private ProjectilePlayer skill_PowerWave;

    [SerializeField] private ProjectilePlayer skill_StrongFist;
    [SerializeField] private ProjectilePlayer skill_StrongFist2;

    [SerializeField] private ProjectilePlayer skill_BoneRain;
    [SerializeField] private ProjectilePlayer skill_BoneRain2;

    [SerializeField] private ProjectilePlayer skill_FireMissile;
    [SerializeField] private ProjectilePlayer skill_FireMissile2;

    [SerializeField] private ProjectilePlayer skill_LaserBeam;
    [SerializeField] private ProjectilePlayer skill_LaserBeam2;

    /// <summary>
    /// PrickleRise and PrickleDrop are two independent single slots, not a base and variant pair.
    /// </summary>
    [SerializeField] private ProjectilePlayer skill_PrickleRise;
    [SerializeField] private ProjectilePlayer skill_PrickleDrop;

    [SerializeField] private ProjectilePlayer skill_BatCyclone;
    [SerializeField] private ProjectilePlayer skill_BatCyclone2;
    [SerializeField] private ProjectilePlayer skill_TurtlePrickle;
    [SerializeField] private ProjectilePlayer skill_TurtlePrickle2;

    [SerializeField] private ProjectilePlayer skill_BuckshotMissile;
    [SerializeField] private ProjectilePlayer skill_BuckshotMissile2;

    [SerializeField] private ProjectilePlayer skill_BeamRain;
    [SerializeField] private ProjectilePlayer skill_BeamRain2;

    [SerializeField] private ProjectilePlayer skill_GatlingGun;
    [SerializeField] private ProjectilePlayer skill_GatlingGun2;

    [SerializeField] private ProjectilePlayer skill_Slash;
    [SerializeField] private ProjectilePlayer skill_Slash2;

    [SerializeField] private ProjectilePlayer skill_ThunderRadiation;
    [SerializeField] private ProjectilePlayer skill_ThunderRadiation2;

    [SerializeField] private ProjectilePlayer skill_SwordFlapping;
    [SerializeField] private ProjectilePlayer skill_SwordFlapping2;

    [SerializeField] private ProjectilePlayer skill_EnergyWave;

    public ProjectilePlayer ProjectilePlayer_Skill_SonicBoom => skill_SonicBoom;
    public ProjectilePlayer ProjectilePlayer_Skill_SonicBoom2 => skill_SonicBoom2;

    /// <summary>
    /// Skill accessors keep the same order and pairing as the skill fields.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Skill_ThunderDrop => skill_ThunderDrop;
    public ProjectilePlayer ProjectilePlayer_Skill_ThunderDrop2 => skill_ThunderDrop2;

    public ProjectilePlayer ProjectilePlayer_Skill_Cyclone => skill_Cyclone;
    public ProjectilePlayer ProjectilePlayer_Skill_Cyclone2 => skill_Cyclone2;

    public ProjectilePlayer ProjectilePlayer_Skill_ThrowRock => skill_ThrowRock;

    public ProjectilePlayer ProjectilePlayer_Skill_ThrowBolt => skill_ThrowBolt;
    public ProjectilePlayer ProjectilePlayer_Skill_ThrowBolt2 => skill_ThrowBolt2;

    public ProjectilePlayer ProjectilePlayer_Skill_CarpetBoming => skill_CarpetBoming;

    public ProjectilePlayer ProjectilePlayer_Skill_ElectricWave => skill_ElectricWave;
    public ProjectilePlayer ProjectilePlayer_Skill_ElectricWave2 => skill_ElectricWave2;
    public ProjectilePlayer ProjectilePlayer_Skill_PowerWave => skill_PowerWave;

    public ProjectilePlayer ProjectilePlayer_Skill_StrongFist => skill_StrongFist;
    public ProjectilePlayer ProjectilePlayer_Skill_StrongFist2 => skill_StrongFist2;

    public ProjectilePlayer ProjectilePlayer_Skill_BoneRain => skill_BoneRain;
    public ProjectilePlayer ProjectilePlayer_Skill_BoneRain2 => skill_BoneRain2;

    public ProjectilePlayer ProjectilePlayer_Skill_FireMissile => skill_FireMissile;
    public ProjectilePlayer ProjectilePlayer_Skill_FireMissile2 => skill_FireMissile2;

    public ProjectilePlayer ProjectilePlayer_Skill_LaserBeam => skill_LaserBeam;
    public ProjectilePlayer ProjectilePlayer_Skill_LaserBeam2 => skill_LaserBeam2;

    public ProjectilePlayer ProjectilePlayer_Skill_PrickleRise => skill_PrickleRise;
    public ProjectilePlayer ProjectilePlayer_Skill_PrickleDrop => skill_PrickleDrop;

    public ProjectilePlayer ProjectilePlayer_Skill_BatCyclone => skill_BatCyclone;
    public ProjectilePlayer ProjectilePlayer_Skill_BatCyclone2 => skill_BatCyclone2;
    public ProjectilePlayer ProjectilePlayer_Skill_TurtlePrickle => skill_TurtlePrickle;
    public ProjectilePlayer ProjectilePlayer_Skill_TurtlePrickle2 => skill_TurtlePrickle2;

    /// <summary>
    /// Reads skill_BuckshotMissile. These two properties write BuckShot with a capital S, the only
    /// accessors whose name differs from the field beyond the added prefix and capital first
    /// letter.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Skill_BuckShotMissile => skill_BuckshotMissile;
    public ProjectilePlayer ProjectilePlayer_Skill_BuckShotMissile2 => skill_BuckshotMissile2;

    public ProjectilePlayer ProjectilePlayer_Skill_BeamRain => skill_BeamRain;
    public ProjectilePlayer ProjectilePlayer_Skill_BeamRain2 => skill_BeamRain2;

    public ProjectilePlayer ProjectilePlayer_Skill_GatlingGun => skill_GatlingGun;
    public ProjectilePlayer ProjectilePlayer_Skill_GatlingGun2 => skill_GatlingGun2;

    public ProjectilePlayer ProjectilePlayer_Skill_Slash => skill_Slash;
    public ProjectilePlayer ProjectilePlayer_Skill_Slash2 => skill_Slash2;

    public ProjectilePlayer ProjectilePlayer_Skill_ThunderRadiation => skill_ThunderRadiation;
    public ProjectilePlayer ProjectilePlayer_Skill_ThunderRadiation2 => skill_ThunderRadiation2;

    public ProjectilePlayer ProjectilePlayer_Skill_SwordFlapping => skill_SwordFlapping;
    public ProjectilePlayer ProjectilePlayer_Skill_SwordFlapping2 => skill_SwordFlapping2;

    /// <summary>
    /// This is the last skill accessor; the boss header that follows binds to boss_General_Missile.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Skill_EnergyWave => skill_EnergyWave;

    // 보스 전투용 발사체
    [Space(10)]
    [Header("보스 관련 발사체")]
    [Space(5)]

    [SerializeField] private ProjectilePlayer boss_General_Missile;
    /// <summary>
    /// The plain and Back missiles are two independent slots, and choosing between them is left to
    /// the caller.
    /// </summary>
    [SerializeField] private ProjectilePlayer boss_General_Missile_Back;

    public ProjectilePlayer ProjectilePlayer_Boss_General_Missile => boss_General_Missile;
    public ProjectilePlayer ProjectilePlayer_Boss_General_Missile_Back => boss_General_Missile_Back;

    // 지원사격 용도 발사체
    [Space(10)]
    [Header("지원사격 관련 발사체")]
    [Space(5)]

    [SerializeField] private ProjectilePlayer supportFire_DropFire;
    /// <summary>
    /// Support fire slots are single references with no numbered variants.
    /// </summary>
    [SerializeField] private ProjectilePlayer supportFire_Healer;
    [SerializeField] private ProjectilePlayer supportFire_Attacker;

    public ProjectilePlayer ProjectilePlayer_SupportFire_DropFire => supportFire_DropFire;
    public ProjectilePlayer ProjectilePlayer_SupportFire_Healer => supportFire_Healer;
    public ProjectilePlayer ProjectilePlayer_SupportFire_Attacker => supportFire_Attacker;

    // 보급품 상자 전용 발사체
    [Space(10)]
    [Header("보급품 상자 관련 발사체")]
    [Space(5)]

    [SerializeField] private ProjectilePlayer supplyBox_Meteor;

    /// <summary>
    /// The supply box group holds this one slot only.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_SupplyBox_Meteor => supplyBox_Meteor;

    // Troop 관련 발사체
    [Space(10)]
    [Header("Troop 관련 발사체")]
    [Space(5)]

    [SerializeField] private ProjectilePlayer troop_Missile;
    /// <summary>
    /// The BySpace and ByEvil missiles sit beside the plain troop missile as separate slots, so
    /// each needs its own assignment in the asset.
    /// </summary>
    [SerializeField] private ProjectilePlayer troop_Missile_BySpace;
    [SerializeField] private ProjectilePlayer troop_Missile_ByEvil;

    /// <summary>
    /// Troop accessors close the class. Adding a projectile means a private serialized field plus a
    /// matching get-only property, placed under the right header so it appears in that Inspector
    /// group.
    /// </summary>
    public ProjectilePlayer ProjectilePlayer_Troop_Missile => troop_Missile;
    public ProjectilePlayer ProjectilePlayer_Troop_Missile_BySpace => troop_Missile_BySpace;
    public ProjectilePlayer ProjectilePlayer_Troop_Missile_ByEvil => troop_Missile_ByEvil;
}
