/*
 * Gathers, in one Unity asset, references to effect objects, pickup items, a gauge bar, an outline
 * material, a supply box and debris sprites. They are grouped under battle UI, beast, wreck,
 * troop, supply box, skill, support fire and lobby headings. Each reference sits in a private
 * serialized field and is handed out by a matching get-only property. The slots are filled in the
 * Inspector on the asset. Nothing here creates, checks, plays or spawns anything, so a property
 * returns exactly what was assigned, or no object where a slot was left empty. Header and Space
 * only group fields in the Inspector and do nothing at runtime.
 */
using UnityEngine;

/// <summary>
/// Unity stores a ScriptableObject asset by itself; what actually lands in the asset file are the
/// fields marked SerializeField below, while the get-only properties further down hold no data of
/// their own.
/// </summary>
[System.Serializable]
public class FXElements : ScriptableObject
{

    // 전투 UI에서 필요한 요소
    [Space(10)]
    [Header("전투 UI 관련 FX")]
    [Space(5)]
    [SerializeField] private ItemGoldCoin goldCoin;
    /// <summary>
    /// The three pickup slots take the ItemGoldCoin, ItemCandy and ItemMeat types rather than an
    /// effect type, so the Inspector accepts only objects of the declared type in each slot.
    /// </summary>
    [SerializeField] private ItemCandy candyIcon;
    [SerializeField] private ItemMeat meatIcon;
    /// <summary>
    /// The gauge bar sits in the battle UI group only for Inspector layout; nothing in this class
    /// ties it to the pickup slots above it.
    /// </summary>
    [SerializeField] private GaugeBar gaugeBar;

    // 괴수와 관련된 항목
    [Space(10)]
    [Header("괴수 관련 FX")]
    [Space(5)]
    [SerializeField] private FXDeactiveSelf beastDamagedFX;     // 괴수가 적으로 부터 피해를 입을 시
    /// <summary>
    /// Kept apart from beastDamagedFX so the two damage cases can point at different objects; this
    /// class holds both and chooses neither, so whoever reads the properties decides which one is
    /// used.
    /// </summary>
    [SerializeField] private FXDeactiveSelf beastDamagedExpFX;  // 괴수 피격 이펙트: Boss McDONNER의 Exp 폭우
    [SerializeField] private FXDeactiveSelf beastStepFX;        // 괴수가 걸을 시
    [SerializeField] private FXDeactiveSelf beastProjectileDropFX; // 괴수가 요격을 시행할 시

    //Wreck와 관련된 항목
    [Space(10)]
    [Header("랙(Wreck) 관련 FX")]
    [Space(5)]
    [SerializeField] private FXDeactiveSelf buildingDamagedFX;      // 건물계열이 피해를 입을 때 FX
    [SerializeField] private FXDeactiveSelf wreckDamagedByBuildingTypeFX;   // 건물 계열 장애물 파괴 FX
    [SerializeField] private FXDeactiveSelf wreckDamagedByRockTypeFX;       // 돌 계열 장애물 FX
    /// <summary>
    /// The only wreck slot typed FXDestroySelf; the rest of this group is FXDeactiveSelf, so an
    /// object assigned here needs the other component, and code reading WreckDamagedByBeastSkillFX
    /// gets that other type back.
    /// </summary>
    [SerializeField] private FXDestroySelf wreckDamagedByBeastSkillFX;
    [SerializeField] private FXDeactiveSelf buildingSmallDeathFX;           // 건물의 HP가 0이하가 되었을 시 

    /// <summary>
    /// Paired with buildingSmallDeathFX by its small and large naming and declared with the same
    /// FXDeactiveSelf type; which of the two is used for a given building is not decided in this
    /// class.
    /// </summary>
    [SerializeField]
    private FXDeactiveSelf wreckDeathLargeFX;               // 건물의 HP가 0이하가 되었을 시 BattleErmDroid 건물일시

    // LastBoss와 관련된 이펙트
    [SerializeField]
    private FXDestroySelf bossMaceHitFX;
    /// <summary>
    /// The LastBoss slots from bossMaceHitFX down to bossDeathExpFX have no Header of their own, so
    /// the Inspector lists them under the Wreck heading; a Header decorates only the one field that
    /// follows it.
    /// </summary>
    [SerializeField]
    private FXDestroySelf bossMaceGroundHitFX;
    [SerializeField]
    private FXDestroySelf bossSlasherHitFX;
    [SerializeField]
    private FXDestroySelf bossRocketHitFX;
    [SerializeField]
    private FXDestroySelf bossAudioManiaHitFX;
    /// <summary>
    /// GreenLight, EvilKing and Last each get a numbered pair of hit slots, Hit1 and Hit2, which
    /// are independent references; leaving one empty does not fall back to the other.
    /// </summary>
    [SerializeField]
    private FXDestroySelf bossGreenLightHit1FX;
    [SerializeField]
    private FXDestroySelf bossGreenLightHit2FX;
    [SerializeField]
    private FXDestroySelf bossEvilKingHit1FX;
    [SerializeField]
    private FXDestroySelf bossEvilKingHit2FX;
    [SerializeField]
    private FXDestroySelf bossLastHit1FX;
    [SerializeField]
    private FXDestroySelf bossLastHit2FX;
    [SerializeField]
    private FXDestroySelf bossDeathExpFX;

    //병사들과 관련된 항목(트룹 troop 계열)
    [Space(10)]
    [Header("트룹(Troop) 관련 FX")]
    [Space(5)]
    [SerializeField]
    private FXDeactiveSelf troopShootLocusFX;
    /// <summary>
    /// The underscores in troop_GroundShootFX and the other underscored troop fields carry over
    /// into the property names, such as Troop_GroundShootFX, so callers must use that exact
    /// spelling.
    /// </summary>
    [SerializeField]
    private FXDeactiveSelf troop_GroundShootFX;
    [SerializeField]
    private FXDeactiveSelf troop_FlyShootFX;
    [SerializeField]
    private FXDeactiveSelf troopFlyingDeathFX;
    [SerializeField]
    private FXDeactiveSelf troop_Missile_HitFX;
    [SerializeField]
    private FXDeactiveSelf troop_Missile_ShootFX;

    // 이펙트 변경 추가
    [SerializeField]
    private FXDeactiveSelf troopShootLocusBySpaceFX;
    [SerializeField]
    private FXDeactiveSelf troopGroundShootBySpaceFX;
    [SerializeField]
    private FXDeactiveSelf troopFlyShootBySpaceFX;
    [SerializeField]
    private FXDeactiveSelf troopMissileShootBySpaceFX;
    [SerializeField]
    private FXDeactiveSelf troopMissileHitBySpaceFX;


    /// <summary>
    /// Evil counterparts of the Space slots above, in the same order; each is a separate reference,
    /// so a variant left unassigned on the asset makes its property return no object even when the
    /// base slot is filled.
    /// </summary>
    [SerializeField]
    private FXDeactiveSelf troopShootLocusByEvilFX;
    [SerializeField]
    private FXDeactiveSelf troopGroundShootByEvilFX;
    [SerializeField]
    private FXDeactiveSelf troopFlyShootByEvilFX;
    [SerializeField]
    private FXDeactiveSelf troopMissileShootByEvilFX;
    [SerializeField]
    private FXDeactiveSelf troopMissileHitByEvilFX;

    // 보급품 상자(supply box)에서 출력하는 항목
    [Space(10)]
    [Header("보급품 상자 FX")]
    [Space(5)]
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_GoldFX;
    /// <summary>
    /// Supply box open slots, one per outcome name from gold through ads watch, all typed
    /// FXDestroySelf; no mapping from box content to slot exists here, so adding an outcome means
    /// adding a field, a property and the caller's choice.
    /// </summary>
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_SuperGoldFX;
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_MeatFX;
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_CandyFX;
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_HealFX;
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_SuperHealFX;
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_MeteorFX;
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_SpeedUpFX;
    [SerializeField]
    private FXDestroySelf supplyBoxOpen_AdsWatchFX;


    /// <summary>
    /// These two differ from supplyBoxOpen_HealFX and supplyBoxOpen_SuperHealFX only by the missing
    /// Open in their names; they are separate slots exposed as SupplyBox_HealFX and
    /// SupplyBox_SuperHealFX, so an asset can hold different objects in each.
    /// </summary>
    [SerializeField] private FXDestroySelf supplyBox_HealFX;
    [SerializeField] private FXDestroySelf supplyBox_SuperHealFX;

    // 스킬 실행시 관련된 이펙트를 실행을 위해
    [Space(10)]
    [Header("괴수 스킬 FX")]
    [Space(5)]
    //범위형
    [SerializeField]
    private FXDestroySelf beastSkillRushFX;         //공격력 공격속도 버프
    /// <summary>
    /// Shares its trailing comment with beastSkillRushFX, but it is a separate slot with its own
    /// property, BeastSkillRushAttackFX.
    /// </summary>
    [SerializeField]
    private FXDestroySelf beastSkillRushAttackFX;         //공격력 공격속도 버프
    [SerializeField]
    private FXDestroySelf beastSkillOffensePowerUpFX;           //공격력 버프
    [SerializeField]
    private FXDestroySelf beastSkillOffensePowerUp2FX;          //공격력 버프 발사체
    [SerializeField]
    private FXDestroySelf beastSkillWholeBeastOffensePowerUpFX; //공격력 버프(중앙선) 적용
    [SerializeField]
    private FXDestroySelf beastSkillOffensePowerUpCircleFX;     //공격력 버프(범위형)
    [SerializeField]
    private FXDestroySelf beastSkillGoldUpByAttackFX;             //공격을 통한 획득 골드량 증가
    [SerializeField]
    private FXDestroySelf beastSkillWholeBeastGoldUpByAttackFX;   //공격을 통한 획득 골드량 증가
    [SerializeField]
    private FXDestroySelf beastSkillAttackGoldUpCircleFX;     //공격을 통한 획득 골드량 증가
    /// <summary>
    /// The blank line between this attribute and the field changes nothing: SerializeField still
    /// applies to beastSkillAttackSpeedUpFX, which stays stored in the asset.
    /// </summary>
    [SerializeField]

    private FXDestroySelf beastSkillAttackSpeedUpFX;            //공격속도 버프
    [SerializeField]
    private FXDestroySelf beastSkillAttackSpeedUp2FX;           //공격속도 버프 발사체
    [SerializeField]
    private FXDestroySelf beastSkillAttackSpeedUpCircleFX;          //공격속도 버프 원형
    [SerializeField]
    private FXDestroySelf beastSkillHealSelfFX;                 //hp 회복(지속치유)
    [SerializeField]
    private FXDestroySelf beastSkillHealSelf2FX;                //hp 회복(지속치유)
    [SerializeField]
    private FXDestroySelf beastSkillHealSelfOnAttackFX;         //hp 회복(공격시)
    [SerializeField]
    private FXDestroySelf beastSkillHealSelfOnAttack2FX;        //hp 회복(공격시) 원형

    //아군전체
    [SerializeField]
    private FXDestroySelf beastSkillHealWholeBeastFX;           //hp 회복(지속치유)

    //소닉붐/천둥의 낙하/카펫폭격/사이클론/Throw Bolt
    [SerializeField]
    private FXDestroySelf beastSkillSonicBoomActiveFX;
    /// <summary>
    /// Sonic boom, thunder drop, cyclone, throw bolt and electric wave each get three separate
    /// slots, Active, Hit and Hit2; carpet bombing has only Active, throw rock Active and Hit, the
    /// skills from bone rain to sword flapping only Hit and Hit2, and energy wave only Hit.
    /// </summary>
    [SerializeField]
    private FXDestroySelf beastSkillSonicBoomHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillSonicBoomHit2FX;

    [SerializeField]
    private FXDestroySelf beastSkillThunderDropActiveFX;
    [SerializeField]
    private FXDestroySelf beastSkillThunderDropHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillThunderDropHit2FX;

    //슬래셔
    [SerializeField]
    private FXDestroySelf beastSkillCarpetBombingActiveFX;

    [SerializeField]
    private FXDestroySelf beastSkillCycloneActiveFX;
    [SerializeField]
    private FXDestroySelf beastSkillCycloneHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillCycloneHit2FX;

    [SerializeField]
    private FXDestroySelf beastSkillThrowBoltActiveFX;
    [SerializeField]
    private FXDestroySelf beastSkillThrowBoltHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillThrowBoltHit2FX;

    //최콩
    [SerializeField] private FXDestroySelf beastSkillElectricWaveActiveFX;
    [SerializeField] private FXDestroySelf beastSkillElectricWaveHitFX;
    [SerializeField] private FXDestroySelf beastSkillElectricWaveHit2FX;

    //최콩
    [SerializeField] private FXDestroySelf beastSkillThrowRockActiveFX;
    /// <summary>
    /// Throw rock has only Active and Hit slots; there is no Hit2 field for it in this class.
    /// </summary>
    [SerializeField] private FXDestroySelf beastSkillThrowRockHitFX;
    // hit 이펙트를 같은 걸 사용함.

    //씨핏
    [SerializeField]
    private FXDestroySelf beastSkillBoneRainHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillBoneRainHit2FX;

    //쫑비숑
    [SerializeField] private FXDestroySelf beastSkillLaserBeamHitFX;
    [SerializeField] private FXDestroySelf beastSkillLaserBeamHit2FX;

    //아리
    [SerializeField] private FXDestroySelf beastSkillBatCycloneHitFX;
    [SerializeField] private FXDestroySelf beastSkillBatCycloneHit2FX;

    //바파
    [SerializeField]
    private FXDestroySelf beastSkillBuckshotMissileHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillBuckshotMissileHit2FX;

    //페코링
    [SerializeField]
    private FXDestroySelf beastSkillBeamRainHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillBeamRainHit2FX;

    //빙키
    [SerializeField]
    private FXDestroySelf beastSkillGatlingGunHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillGatlingGunHit2FX;

    //붐큥
    [SerializeField]
    private FXDestroySelf beastSkillSlashHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillSlashHit2FX;

    //레티넷
    [SerializeField]
    private FXDestroySelf beastSkillThunderRadiationHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillThunderRadiationHit2FX;
    //레티넷2
    [SerializeField]
    private FXDestroySelf beastSkillSwordFlappingHitFX;
    [SerializeField]
    private FXDestroySelf beastSkillSwordFlappingHit2FX;

    //타왕
    [SerializeField]
    private FXDestroySelf beastSkillEnergyWaveHitFX;


    // Support Fire 스킬
    [Space(10)]
    [Header("지원사격 FX")]
    [Space(5)]
    [SerializeField]
    private FXDestroySelf supportFireDropFireExpFX; // 화공 폭발 FX
    /// <summary>
    /// The support fire group mixes four types: FXDestroySelf for the fire explosion,
    /// FXDeactiveSelf for the heal and shield effects, and dedicated SupportFireFlyHealer and
    /// SupportFireFlyAttacker types for the two flyer slots.
    /// </summary>
    [SerializeField]
    private FXDeactiveSelf supportFireHealInRangeFX; // 치료 스킬
    [SerializeField]
    private SupportFireFlyHealer supportFireFlyHealer; // 치료 범위 FX
    [SerializeField]
    private SupportFireFlyAttacker supportFireFlyAttacker; // Attaker
    /// <summary>
    /// Shield and shield attack are two slots; the second is exposed under the shorter property
    /// name SupportFireShieldAtkFX, not SupportFireShieldAttackFX.
    /// </summary>
    [SerializeField]
    private FXDeactiveSelf supportFireShieldFX;
    [SerializeField]
    private FXDeactiveSelf supportFireShieldAttackFX;

    // 로비에서 사용되는 리소스들을 담을 수 있게 만든 랜더러
    [Space(10)]
    [Header("로비 관련 FX")]
    [Space(5)]
    [SerializeField]
    private Material pawnOutLineFX;   // Warning 표시
    /// <summary>
    /// The outline slot just above holds a Material, not an effect component, and is handed out
    /// unchanged as PawnOutLineFX.
    /// </summary>
    [SerializeField]
    private FXDeactiveSelf lockFX;
    [SerializeField]
    private FXDeactiveSelf unlockFX;
    [SerializeField]
    private FXDeactiveSelf unionNormalFX;
    [SerializeField]
    private FXDeactiveSelf unionMutantFX;
    [SerializeField]
    private FXDeactiveSelf unionOverFX;
    /// <summary>
    /// The auto union slot takes FXLobbyAutoUnion rather than FXDeactiveSelf, unlike the three
    /// union slots before it, so it accepts only objects of that type.
    /// </summary>
    [SerializeField]
    private FXLobbyAutoUnion unionAutoFX;
    /// <summary>
    /// Over clock is the only FXDestroySelf among the lobby slots.
    /// </summary>
    [SerializeField]
    private FXDestroySelf overClockFX;

    /// <summary>
    /// Despite the FX suffix in its name, this slot is typed ItemBeastCage, and BeastUncageFX
    /// returns that type.
    /// </summary>
    [SerializeField]
    private ItemBeastCage beastUncageFX;

    // 위치(Transform 변경) 변경이 필요한 항목
    [Space(10)]
    [Header("위치 이동이 필요한 항목")]
    [Space(5)]

    [SerializeField]
    private BattleSupplyBox battleSupplyBox;

    /// <summary>
    /// The getter hands out this same array, not a copy, so writing into its elements changes what
    /// every other reader sees; no random choice or count limit is applied in this class.
    /// </summary>
    [SerializeField]
    private Sprite[] probDebris;   // 목록 중에서 설정한 갯수안에서 랜덤으로 스폰한다.

    /// <summary>
    /// Each property below is get-only and returns its field, so the asset's references can be read
    /// but not reassigned through this class. Properties are not serialized, so renaming one
    /// affects only callers. Renaming a field, however, drops the reference stored in existing
    /// assets unless the old name is mapped with FormerlySerializedAs.
    /// </summary>
    public ItemGoldCoin GoldCoin { get => goldCoin; }
    public ItemCandy CandyIcon { get => candyIcon; }
    public ItemMeat MeatIcon { get => meatIcon; }
    public GaugeBar GaugeBar { get => gaugeBar; }

    public FXDeactiveSelf BeastDamagedFX { get => beastDamagedFX; }
    public FXDeactiveSelf BeastDamagedExpFX { get => beastDamagedExpFX; }
    public FXDeactiveSelf BeastStepFX { get => beastStepFX; }
    public FXDeactiveSelf BeastProjectileDropFX { get => beastProjectileDropFX; }

    public FXDeactiveSelf BuildingDamagedFX { get => buildingDamagedFX; }
    public FXDeactiveSelf WreckDamagedByBuildingTypeFX { get => wreckDamagedByBuildingTypeFX; }
    public FXDeactiveSelf WreckDamagedByRockTypeFX { get => wreckDamagedByRockTypeFX; }
    public FXDestroySelf WreckDamagedByBeastSkillFX { get => wreckDamagedByBeastSkillFX; }
    public FXDeactiveSelf BuildingSmallDeathFX { get => buildingSmallDeathFX; }
    public FXDeactiveSelf WreckDeathLargeFX { get => wreckDeathLargeFX; }

    // Boss Hit Effect 출력
    public FXDestroySelf BossMaceHitFX { get => bossMaceHitFX; }
    public FXDestroySelf BossMaceGroundHitFX { get => bossMaceGroundHitFX; }
    public FXDestroySelf BossSlasherHitFX { get => bossSlasherHitFX; }
    public FXDestroySelf BossRocketHitFX { get => bossRocketHitFX; }
    public FXDestroySelf BossAudioManiaHitFX { get => bossAudioManiaHitFX; }
    public FXDestroySelf BossGreenLightHit1FX { get => bossGreenLightHit1FX; }
    public FXDestroySelf BossGreenLightHit2FX { get => bossGreenLightHit2FX; }
    public FXDestroySelf BossEvilKingHit1FX { get => bossEvilKingHit1FX; }
    public FXDestroySelf BossEvilKingHit2FX { get => bossEvilKingHit2FX; }
    public FXDestroySelf BossLastHit1FX { get => bossLastHit1FX; }
    public FXDestroySelf BossLastHit2FX { get => bossLastHit2FX; }
    public FXDestroySelf BossDeathExpFX { get => bossDeathExpFX; }

    public FXDeactiveSelf TroopShootLocusFX { get => troopShootLocusFX; }
    public FXDeactiveSelf Troop_GroundShootFX { get => troop_GroundShootFX; }    
    public FXDeactiveSelf Troop_FlyShootFX { get => troop_FlyShootFX; }    
    /// <summary>
    /// Property order here does not follow field order, as Troop_Missile_ShootFX comes before
    /// TroopFlyingDeathFX; the order of properties affects neither callers nor stored data, only
    /// field names do.
    /// </summary>
    public FXDeactiveSelf Troop_Missile_ShootFX { get => troop_Missile_ShootFX; }    
    public FXDeactiveSelf TroopFlyingDeathFX { get => troopFlyingDeathFX; }
    public FXDeactiveSelf Troop_Missile_HitFX { get => troop_Missile_HitFX; }

    // 이팩트 변경 추가
    public FXDeactiveSelf TroopShootLocusBySpaceFX { get => troopShootLocusBySpaceFX; }
    public FXDeactiveSelf TroopGroundShootBySpaceFX { get => troopGroundShootBySpaceFX; }
    public FXDeactiveSelf TroopFlyShootBySpaceFX { get => troopFlyShootBySpaceFX; }
    public FXDeactiveSelf TroopMissileShootBySpaceFX { get => troopMissileShootBySpaceFX; }
    public FXDeactiveSelf TroopMissileHitBySpaceFX { get => troopMissileHitBySpaceFX; }

    public FXDeactiveSelf TroopShootLocusByEvilFX { get => troopShootLocusByEvilFX; }
    public FXDeactiveSelf TroopGroundShootByEvilFX { get => troopGroundShootByEvilFX; }
    public FXDeactiveSelf TroopFlyShootByEvilFX { get => troopFlyShootByEvilFX; }
    public FXDeactiveSelf TroopMissileShootByEvilFX { get => troopMissileShootByEvilFX; }
    public FXDeactiveSelf TroopMissileHitByEvilFX { get => troopMissileHitByEvilFX; }


    public FXDestroySelf SupplyBoxOpen_GoldFX { get => supplyBoxOpen_GoldFX; }
    public FXDestroySelf SupplyBoxOpen_SuperGoldFX { get => supplyBoxOpen_SuperGoldFX; }
    public FXDestroySelf SupplyBoxOpen_MeatFX { get => supplyBoxOpen_MeatFX; }
    public FXDestroySelf SupplyBoxOpen_CandyFX { get => supplyBoxOpen_CandyFX; }
    public FXDestroySelf SupplyBoxOpen_HealFX { get => supplyBoxOpen_HealFX; }
    public FXDestroySelf SupplyBoxOpen_SuperHealFX { get => supplyBoxOpen_SuperHealFX; }
    public FXDestroySelf SupplyBoxOpen_MeteorFX { get => supplyBoxOpen_MeteorFX; }

    public FXDestroySelf SupplyBoxOpen_SpeedUpFX { get => supplyBoxOpen_SpeedUpFX; }

    public FXDestroySelf SupplyBoxOpen_AdsWatchFX { get => supplyBoxOpen_AdsWatchFX; }

    public FXDestroySelf SupplyBox_HealFX { get => supplyBox_HealFX; }
    public FXDestroySelf SupplyBox_SuperHealFX { get => supplyBox_SuperHealFX; }

    //Beast Skill Active Fx
    public FXDestroySelf BeastSkillRushFX { get => beastSkillRushFX; }
    public FXDestroySelf BeastSkillRushAttackFX { get => beastSkillRushAttackFX; }
    public FXDestroySelf BeastSkillGoldUpByAttackFX { get => beastSkillGoldUpByAttackFX; }
    public FXDestroySelf BeastSkillWholeBeastGoldUpByAttackFX { get => beastSkillWholeBeastGoldUpByAttackFX; }
    public FXDestroySelf BeastSkillAttackGoldUpCircleFX { get => beastSkillAttackGoldUpCircleFX; }
    public FXDestroySelf BeastSkillOffensePowerUpFX { get => beastSkillOffensePowerUpFX; }
    public FXDestroySelf BeastSkillOffensePowerUp2FX { get => beastSkillOffensePowerUp2FX; }
    public FXDestroySelf BeastSkillWholeBeastOffensePowerUpFX { get => beastSkillWholeBeastOffensePowerUpFX; }
    public FXDestroySelf BeastSkillOffensePowerUpCircleFX { get => beastSkillOffensePowerUpCircleFX; }
    public FXDestroySelf BeastSkillAttackSpeedUpFX { get => beastSkillAttackSpeedUpFX; }
    public FXDestroySelf BeastSkillAttackSpeedUp2FX { get => beastSkillAttackSpeedUp2FX; }
    public FXDestroySelf BeastSkillAttackSpeedUpCircleFX { get => beastSkillAttackSpeedUpCircleFX; }
    public FXDestroySelf BeastSkillHealSelfFX { get => beastSkillHealSelfFX; }
    public FXDestroySelf BeastSkillHealSelf2FX { get => beastSkillHealSelf2FX; }
    public FXDestroySelf BeastSkillHealSelfOnAttackFX { get => beastSkillHealSelfOnAttackFX; }
    public FXDestroySelf BeastSkillHealSelfOnAttack2FX { get => beastSkillHealSelfOnAttack2FX; }
    public FXDestroySelf BeastSkillHealWholeBeastFX { get => beastSkillHealWholeBeastFX; }
    public FXDestroySelf BeastSkillSonicBoomActiveFX { get => beastSkillSonicBoomActiveFX; }
    public FXDestroySelf BeastSkillSonicBoomHitFX { get => beastSkillSonicBoomHitFX; }
    public FXDestroySelf BeastSkillSonicBoomHit2FX { get => beastSkillSonicBoomHit2FX; }
    public FXDestroySelf BeastSkillThunderDropActiveFX { get => beastSkillThunderDropActiveFX; }
    public FXDestroySelf BeastSkillThunderDropHitFX { get => beastSkillThunderDropHitFX; }
    public FXDestroySelf BeastSkillThunderDropHit2FX { get => beastSkillThunderDropHit2FX; }
    public FXDestroySelf BeastSkillCycloneActiveFX { get => beastSkillCycloneActiveFX; }
    public FXDestroySelf BeastSkillCycloneHitFX { get => beastSkillCycloneHitFX; }
    public FXDestroySelf BeastSkillCycloneHit2FX { get => beastSkillCycloneHit2FX; }
    public FXDestroySelf BeastSkillThrowBoltActiveFX { get => beastSkillThrowBoltActiveFX; }
    /// <summary>
    /// The two throw bolt hit properties end in Fx while their fields end in FX; callers must use
    /// BeastSkillThrowBoltHitFx and BeastSkillThrowBoltHit2Fx as spelled.
    /// </summary>
    public FXDestroySelf BeastSkillThrowBoltHitFx { get => beastSkillThrowBoltHitFX; }
    public FXDestroySelf BeastSkillThrowBoltHit2Fx { get => beastSkillThrowBoltHit2FX; }
    public FXDestroySelf BeastSkillCarpetBombingActiveFX { get => beastSkillCarpetBombingActiveFX; }
    public FXDestroySelf BeastSkillElectricWaveActiveFX { get => beastSkillElectricWaveActiveFX; }
    public FXDestroySelf BeastSkillElectricWaveHitFX { get => beastSkillElectricWaveHitFX; }
    public FXDestroySelf BeastSkillElectricWaveHit2FX { get => beastSkillElectricWaveHit2FX; }
    public FXDestroySelf BeastSkillThrowRockActiveFX { get => beastSkillThrowRockActiveFX; }
    public FXDestroySelf BeastSkillThrowRockHitFX { get => beastSkillThrowRockHitFX; }
    public FXDestroySelf BeastSkillBoneRainHitFX { get => beastSkillBoneRainHitFX; }
    public FXDestroySelf BeastSkillBoneRainHit2FX { get => beastSkillBoneRainHit2FX; }
    public FXDestroySelf BeastSkillLaserBeamHitFX { get => beastSkillLaserBeamHitFX; }
    public FXDestroySelf BeastSkillLaserBeamHit2FX { get => beastSkillLaserBeamHit2FX; }
    public FXDestroySelf BeastSkillBatCycloneHitFX { get => beastSkillBatCycloneHitFX; }
    public FXDestroySelf BeastSkillBatCycloneHit2FX { get => beastSkillBatCycloneHit2FX; }
    public FXDestroySelf BeastSkillBuckshotMissileHitFX { get => beastSkillBuckshotMissileHitFX; }
    public FXDestroySelf BeastSkillBuckshotMissileHit2FX { get => beastSkillBuckshotMissileHit2FX; }
    public FXDestroySelf BeastSkillBeamRainHitFX { get => beastSkillBeamRainHitFX; }
    public FXDestroySelf BeastSkillBeamRainHit2FX { get => beastSkillBeamRainHit2FX; }
    public FXDestroySelf BeastSkillGatlingGunHitFX { get => beastSkillGatlingGunHitFX; }
    public FXDestroySelf BeastSkillGatlingGunHit2FX { get => beastSkillGatlingGunHit2FX; }
    public FXDestroySelf BeastSkillSlashHitFX { get => beastSkillSlashHitFX; }
    public FXDestroySelf BeastSkillSlashHit2FX { get => beastSkillSlashHit2FX; }
    public FXDestroySelf BeastSkillThunderRadiationHitFX { get => beastSkillThunderRadiationHitFX; }
    public FXDestroySelf BeastSkillThunderRadiationHit2FX { get => beastSkillThunderRadiationHit2FX; }
    public FXDestroySelf BeastSkillSwordFlappingHitFX { get => beastSkillSwordFlappingHitFX; }
    public FXDestroySelf BeastSkillSwordFlappingHit2FX { get => beastSkillSwordFlappingHit2FX; }
    public FXDestroySelf BeastSkillEnergyWaveHitFX { get => beastSkillEnergyWaveHitFX; }

    // 지원사격 FX
    public FXDestroySelf SupportFireDropFireExpFX { get => supportFireDropFireExpFX; }
    /// <summary>
    /// The heal-in-range property returns FXDeactiveSelf while the fire explosion above returns
    /// FXDestroySelf, so code that handles both gets two different types.
    /// </summary>
    public FXDeactiveSelf SupportFireHealInRangeFX { get => supportFireHealInRangeFX; }

    // 치유 범위(Healer FLY)
    public SupportFireFlyHealer SupportFireFlyHealer { get => supportFireFlyHealer; }
    // 공격 범위 (Attacker FLY)
    public SupportFireFlyAttacker SupportFireFlyAttacker { get => supportFireFlyAttacker; }
    // 쉴드 이펙트
    public FXDeactiveSelf SupportFireShieldFX { get => supportFireShieldFX; }
    // 방어막 Attack Fly
    public FXDeactiveSelf SupportFireShieldAtkFX { get => supportFireShieldAttackFX; }

    // 로비 FX
    public Material PawnOutLineFX { get => pawnOutLineFX; }
    /// <summary>
    /// lockFX and unlockFX are exposed as Lock and Unlock, without the FX suffix that the other
    /// properties carry.
    /// </summary>
    public FXDeactiveSelf Lock { get => lockFX; }
    public FXDeactiveSelf Unlock { get => unlockFX; }
    public FXDeactiveSelf UnionNormalFX { get => unionNormalFX; }
    public FXDeactiveSelf UnionMutantFX { get => unionMutantFX; }
    public FXDeactiveSelf UnionOverFX { get => unionOverFX; }
    public FXLobbyAutoUnion UnionAutoFX { get => unionAutoFX; }
    public FXDestroySelf OverClockFX { get => overClockFX; }

    public ItemBeastCage BeastUncageFX { get => beastUncageFX; }

    // 위치(Transform 변경) 변경이 필요한 항목
    public BattleSupplyBox BattleSupplyBox { get => battleSupplyBox; }                   // 위치 변경이 이루어 져야 한다.

    // 그외 기타 리소스
    public Sprite[] ProbDebris { get => probDebris; }                   // 목록 중에서 설정한 갯수안에서 랜덤으로 스폰한다. 
}
