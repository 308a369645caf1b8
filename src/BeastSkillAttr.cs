/*
 * Keeps a beast's skill in two parts. BeastSkillAttr holds the configured values: skill type,
 * activation chance and a constant. It also holds values derived from the type, namely the trigger
 * type, projectile type, effect prefab and activation sound. BeastSkill wraps one BeastSkillAttr
 * together with runtime state: a list of try spots, whether the skill is running, a finish
 * callback and the projectile currently out. The derived attribute values are filled either by the
 * copy constructor or by SetRemainAttr, so SkillType must be set before SetRemainAttr is called.
 * IsGetSkillChance and SkillHitSoundName each draw a fresh random number on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BeastSkill
{
    /// <summary>
    /// The attribute and list are stored as given, so the caller's list object is shared with this
    /// skill rather than duplicated.
    /// </summary>
    public BeastSkill(BeastSkillAttr attr, List<SkillTrySpotInfo> trySpotInfos)
    {
        Attribute = attr;
        trySpots = trySpotInfos;
        IsSkillOn = false;

        // An empty delegate is installed so OnSkillFinish can be invoked at any time; invoking a
        // null Action would throw NullReferenceException.
        OnSkillFinish = () => { };
    }


    public BeastSkillAttr Attribute { get; private set; }
    List<SkillTrySpotInfo> trySpots;

    public List<SkillTrySpotInfo> TrySpots
    {
        get { return trySpots; }
        // The previous list is emptied before the reference is replaced, and that emptying is
        // visible to any other holder of the same list object.
        set
        {
            if (trySpots != null) trySpots.Clear();

            trySpots = value;
        }
    }

    /// <summary>
    /// Holds the attributes of a projectile this skill has launched; ForceRelease reads it and
    /// clears it.
    /// </summary>
    public ProjectileAttr ProjectileAttr { get; set; }

    public bool IsSkillOn { get; set; }
    public Action OnSkillFinish { get; set; }

    /// <summary>
    /// Stops the tracked projectile's player, runs the projectile's finish callback, then drops the
    /// reference. A second call, or a call with nothing tracked, does nothing because of the null
    /// check.
    /// </summary>
    public void ForceRelease()
    {
        if (ProjectileAttr != null)
        {
            ProjectileAttr.Player.ForceInActive();
            ProjectileAttr.OnActFinish();
            ProjectileAttr = null;
        }
    }
}

public class BeastSkillAttr
{
    /// <summary>
    /// Starts as NoSkill with a zero chance. The derived fields get empty values: None types, no
    /// prefab and an empty sound name.
    /// </summary>
    public BeastSkillAttr()
    {
        SkillType = eSkillType.NoSkill;
        ActChance = 0f;
        Constant = 0f;
        ActTermsType = eSkillActTermsType.None;
        ProjectileType = eProjectileType.None;
        SkillFXPrefab = null;
        SkillActiveSoundName = string.Empty;
    }

    /// <summary>
    /// Copies every field, including the derived ones, so the copy is usable without calling
    /// SetRemainAttr. The prefab is copied as a reference to the same GameObject. A null argument
    /// throws.
    /// </summary>
    public BeastSkillAttr(BeastSkillAttr attr)
    {
        SkillType = attr.SkillType;
        ActChance = attr.ActChance;
        Constant = attr.Constant;
        ActTermsType = attr.ActTermsType;
        ProjectileType = attr.ProjectileType;
        SkillFXPrefab = attr.SkillFXPrefab;
        SkillActiveSoundName = attr.SkillActiveSoundName;
    }

    public eSkillType SkillType { get; set; }
    /// <summary>
    /// Probability in the 0 to 1 range that IsGetSkillChance compares against a random roll.
    /// </summary>
    public float ActChance { get; set; }
    public float Constant { get; set; }
    /// <summary>
    /// These four have private setters and are written only by the constructors and SetRemainAttr.
    /// </summary>
    public eSkillActTermsType ActTermsType { get; private set; }
    public eProjectileType ProjectileType { get; private set; }
    public GameObject SkillFXPrefab { get; private set; }
    public string SkillActiveSoundName { get; private set; }

    /// <summary>
    /// Each read looks up the sound set for the current SkillType and picks one hit file at random,
    /// so two reads can return different names. It returns an empty string when there is no sound
    /// set, no list, or an empty list.
    /// </summary>
    public string SkillHitSoundName
    {
        get
        {
            // The null-conditional yields null when GetSkillSoundSet returns null, and the check
            // below turns that into an empty string.
            List<string> fileNames = GameHost.BeastSound.GetSkillSoundSet(SkillType)?.SkillHitFileName;


            if (fileNames == null || fileNames.Count == 0)
            {
                return string.Empty;
            }

            // Unity's integer Random.Range excludes the upper bound. With 3 file names the index
            // is 0, 1 or 2, which is always valid.
            int targetIndex = UnityEngine.Random.Range(0, fileNames.Count);

            return fileNames[targetIndex];
        }
    }

    /// <summary>
    /// Fills the derived fields from SkillType, and for some types uses beastID to choose an effect
    /// variant. A SkillType with no case leaves the derived fields as they were, except the sound
    /// name.
    /// </summary>
    public void SetRemainAttr(int beastID)
    {
        FXElements fxElements = App.Instance.FXElements;
        // Set before the switch for every type, including NoSkill. If no sound set exists this
        // becomes null rather than the empty string the default constructor uses.
        SkillActiveSoundName = GameHost.BeastSound.GetSkillSoundSet(SkillType)?.SkillActiveFileName;

        switch (SkillType)
        {
            case eSkillType.NoSkill:
                {
                    ActTermsType = eSkillActTermsType.None;
                    ProjectileType = eProjectileType.None;
                    SkillFXPrefab = null;
                    break;
                }
            // Buff-style types like this one use no projectile and take a shared effect prefab
            // from FXElements.
            case eSkillType.Rush:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillRushFX.gameObject;
                    break;
                }
            case eSkillType.AttackGoldUp:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillGoldUpByAttackFX.gameObject;
                    break;
                }
            case eSkillType.AttackGoldUpWhole:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillWholeBeastGoldUpByAttackFX.gameObject;
                    break;
                }
            case eSkillType.OffensePowerUp:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillOffensePowerUpFX.gameObject;

                    // The default prefab is assigned first. Only beast ID 1000121 swaps in the
                    // second variant; every other ID keeps the default.
                    if (beastID == 1000120)
                        SkillFXPrefab = fxElements.BeastSkillOffensePowerUpFX.gameObject;
                    else if (beastID == 1000121)
                        SkillFXPrefab = fxElements.BeastSkillOffensePowerUp2FX.gameObject;
                    break;
                }
            case eSkillType.OffensePowerUpWhole:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillWholeBeastOffensePowerUpFX.gameObject;
                    break;
                }
            case eSkillType.AttackSpeedUp:
                {
                    // Unlike the other buff types above, this one uses the Attack trigger type
                    // instead of Move.
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillAttackSpeedUpFX.gameObject;

                    // IDs in the first group reassign the same default prefab, and IDs in the
                    // second group take the second variant. Any unlisted ID keeps the default set
                    // just above.
                    switch (beastID)
                    {
                        case 1000060:
                        case 1000090:
                        case 1000160:
                        case 1000340:
                            {
                                SkillFXPrefab = fxElements.BeastSkillAttackSpeedUpFX.gameObject;
                                break;
                            }
                        case 1000061:
                        case 1000091:
                        case 1000161:
                        case 1000341:
                            {
                                SkillFXPrefab = fxElements.BeastSkillAttackSpeedUp2FX.gameObject;
                                break;
                            }
                    }

                    break;
                }
            case eSkillType.HealSelf:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillHealSelfFX.gameObject;

                    // Same pattern as the offense case: beast ID 1000031 gets the second heal
                    // variant, and all other IDs keep the default.
                    if (beastID == 1000030)
                        SkillFXPrefab = fxElements.BeastSkillHealSelfFX.gameObject;
                    else if (beastID == 1000031)
                        SkillFXPrefab = fxElements.BeastSkillHealSelf2FX.gameObject;
                    break;
                }
            case eSkillType.HealWhole:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillHealWholeBeastFX.gameObject;
                    break;
                }
            case eSkillType.HealSelf_OnAttack:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillHealSelfOnAttackFX.gameObject;
                    break;
                }
            // Projectile types from here on set no effect prefab here; each is identified instead
            // by its ProjectileType.
            case eSkillType.SonicBoom:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_SonicBoom;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.ThunderDrop:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_ThunderDrop;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.Cyclone:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_Cyclone;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.ThrowBolt:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_ThrowBolt;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.CarpetBoming:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_CarpetBoming;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.ElectricWave:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.Skill_ElectricWave;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.ThrowRock:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.Skill_ThrowRock;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.PowerWave:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.Skill_PowerWave;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.StrongFist:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_StrongFist;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.BoneRain:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_BoneRain;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.FireMissile:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_FireMissile;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.LaserBeam:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_LaserBeam;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.PrickleRise:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_PrickleRise;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.PrickleDrop:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.Skill_PrickleDrop;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.BatCyclone:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_BatCyclone;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.TurtlePrickle:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_TurtlePrickle;
                    SkillFXPrefab = null;
                    break;
                }
            // Both of these skill types map to one shared projectile type. The two cases that
            // follow do the same for their pairs.
            case eSkillType.BuckshotMissileNo:
            case eSkillType.BuckshotMissileMu:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_BuckshotMissile;
                    SkillFXPrefab = null;
                    break;
                }
            case eSkillType.BeamRainNo:
            case eSkillType.BeamRainMu:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_BeamRain;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.GatlingGunNo:
            case eSkillType.GatlingGunMu:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_GatlingGun;
                    SkillFXPrefab = null;

                    break;
                }
            // Unlike the paired types above, the two Slash types map to separate projectile types
            // and use different trigger types, Attack here and Move for the other.
            case eSkillType.SlashNo:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_SlashNo;
                    SkillFXPrefab = null;
                    break;
                }
            case eSkillType.SlashMu:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.Skill_SlashMu;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.ThunderRadiationNo:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_ThunderRadiationNo;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.ThunderRadiationMu:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_ThunderRadiationMu;
                    SkillFXPrefab = null;
                    break;
                }
            case eSkillType.SwordFlappingNo:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_SwordFlappingNo;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.SwordFlappingMu:
                {
                    ActTermsType = eSkillActTermsType.Attack;
                    ProjectileType = eProjectileType.Skill_SwordFlappingMu;
                    SkillFXPrefab = null;

                    break;
                }
            case eSkillType.EnergyWave:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.Skill_EnergyWave;
                    SkillFXPrefab = null;
                    break;
                }
            // Handled like Rush, with a Move trigger and no projectile, but uses its own effect
            // prefab.
            case eSkillType.RushAttack:
                {
                    ActTermsType = eSkillActTermsType.Move;
                    ProjectileType = eProjectileType.None;

                    SkillFXPrefab = fxElements.BeastSkillRushAttackFX.gameObject;
                    break;
                }

        }
    }

    /// <summary>
    /// Unity's Random.value lies in 0 to 1 inclusive, and the &lt;= comparison means an ActChance
    /// of 1 or more always succeeds. With ActChance 0.3, a roll of 0.27 returns true and a roll of
    /// 0.31 returns false. An ActChance of 0 succeeds only on a roll of exactly 0.
    /// </summary>
    public bool IsGetSkillChance()
    {
        float randomValue = UnityEngine.Random.value;

        return randomValue <= ActChance;
    }
}
