/*
 * Builds one ProjectileRes per eProjectileType and keeps it in a dictionary. Every lookup returns
 * that same shared instance. Initialize must run before any lookup, because the dictionary is null
 * until then. GetProjectileResByBeastID first lets the instance adjust itself for a beast ID, so
 * the adjustment stays on the shared object for later callers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>子彈Res工廠類</summary>
public class ProjectileResFactory
{
    /// <summary>存放子彈資料</summary>
    private Dictionary<eProjectileType, ProjectileRes> projectileResources;

    /// <summary>取得子彈資料</summary>
    public ProjectileRes this[eProjectileType type]
    {
        get
        {
            // An unregistered type returns null rather than throwing KeyNotFoundException.
            if (!this.projectileResources.ContainsKey(type))
            {
                return null;
            }

            return this.projectileResources[type];
        }
    }

    /// <summary>建構子</summary>
    public ProjectileResFactory()
    {
    }

    /// <summary>初始化</summary>
    public void Initialize()
    {
        // Filled in a local and assigned at the end, so the field keeps its previous value (null
        // on the first call) if any constructor throws. Calling Initialize again discards the old
        // instances and any per-beast changes made to them.
        Dictionary<eProjectileType, ProjectileRes> resources 
            = new Dictionary<eProjectileType, ProjectileRes>();

        // 獸
        resources.Add(eProjectileType.Beast_TankerAndClose, new ProjectileRes_Beast_TankerAndClose());
        // Dictionary.Add throws on a duplicate key, so each eProjectileType may be added only
        // once.
        resources.Add(eProjectileType.Beast_Long, new ProjectileRes_Beast_Long());
        resources.Add(eProjectileType.Beast_Fly, new ProjectileRes_Beast_Fly());
        resources.Add(eProjectileType.Beast_TankerAndClose_GodSeries, new ProjectileRes_Beast_TankerAndClose_GodSeries());
        resources.Add(eProjectileType.Beast_MechaKaijuBreath, new ProjectileRes_Beast_MechaKaijuBreath());

        // 技能
        resources.Add(eProjectileType.Skill_SonicBoom, new ProjectileRes_Skill_SonicBoom());                    // 音速の衝撃波(音波)
        resources.Add(eProjectileType.Skill_ThunderDrop, new ProjectileRes_Skill_ThunderDrop());                // 雷撃(落雷)
        resources.Add(eProjectileType.Skill_ThrowBolt, new ProjectileRes_Skill_ThrowBolt());                    // ボルトスロー(螺絲)
        resources.Add(eProjectileType.Skill_ThrowRock, new ProjectileRes_Skill_ThrowRock());                    // ロックスロー(岩)
        resources.Add(eProjectileType.Skill_CarpetBoming, new ProjectileRes_Skill_CarpetBoming());              // 絨毯爆撃(爆弾)
        resources.Add(eProjectileType.Skill_Cyclone, new ProjectileRes_Skill_Cyclone());                        // サイクロン(竜巻)
        resources.Add(eProjectileType.Skill_ElectricWave, new ProjectileRes_Skill_ElectricWave());              // エレエキ直上(電網))
        resources.Add(eProjectileType.Skill_PowerWave, new ProjectileRes_Skill_PowerWave());                    // パワーウェーブ(波状)
        resources.Add(eProjectileType.Skill_StrongFist, new ProjectileRes_Skill_StrongFist());                  // 剛腕コング(拳)
        resources.Add(eProjectileType.Skill_BoneRain, new ProjectileRes_Skill_BoneRain());                      // ボーンレイン(骨雨)
        resources.Add(eProjectileType.Skill_FireMissile, new ProjectileRes_Skill_FireMissile());                // 炎のミサイル
        resources.Add(eProjectileType.Skill_LaserBeam, new ProjectileRes_Skill_LaserBeam());                    // レーザービーム
        resources.Add(eProjectileType.Skill_PrickleRise, new ProjectileRes_Skill_PrickleRise());                // トゲニュッキニョッキ-飛翔的刺(Rise)
        resources.Add(eProjectileType.Skill_PrickleDrop, new ProjectileRes_Skill_PrickleDrop());                // トゲニュッキニョッキ-落下的刺(Drop)
        resources.Add(eProjectileType.Skill_BatCyclone, new ProjectileRes_Skill_BatCyclone());                  // コウモーリサイクロン(蝙蝠迴旋)
        resources.Add(eProjectileType.Skill_TurtlePrickle, new ProjectileRes_Skill_TurtlePrickle());            // カメスゴー
        resources.Add(eProjectileType.Skill_BuckshotMissile, new ProjectileRes_Skill_BuckshotMissile());        // 散弾ミサイル
        resources.Add(eProjectileType.Skill_BeamRain, new ProjectileRes_Skill_BeamRain());                      // ビームレイン
        resources.Add(eProjectileType.Skill_GatlingGun, new ProjectileRes_Skill_GatlingGun());                  // ガトリングキャノン
        // SlashNo and SlashMu get separate instances of the same class, so swapping one for a
        // beast leaves the other alone. The ThunderRadiation and SwordFlapping pairs work the same
        // way.
        resources.Add(eProjectileType.Skill_SlashNo, new ProjectileRes_Skill_Slash());                          // 必殺崩拳-竜牙(小武)
        resources.Add(eProjectileType.Skill_SlashMu, new ProjectileRes_Skill_Slash());                          // 必殺崩拳-竜牙(灣甲)
        resources.Add(eProjectileType.Skill_ThunderRadiationNo, new ProjectileRes_Skill_ThunderRadiation());    // 破天紫雷-雷閃(小武)
        resources.Add(eProjectileType.Skill_ThunderRadiationMu, new ProjectileRes_Skill_ThunderRadiation());    // 破天紫雷-雷閃(灣甲)
        resources.Add(eProjectileType.Skill_SwordFlappingNo, new ProjectileRes_Skill_SwordFlapping());          // 虎鉄抜刀-舞狼(小武)
        resources.Add(eProjectileType.Skill_SwordFlappingMu, new ProjectileRes_Skill_SwordFlapping());          // 虎鉄抜刀-舞狼(灣甲)
        resources.Add(eProjectileType.Skill_EnergyWave, new ProjectileRes_Skill_EnergyWave());                  // エネルギーウェーブ

        // 後方支援
        resources.Add(eProjectileType.SupportFire_DropFire, new ProjectileRes_SupportFire_DropFire());
        resources.Add(eProjectileType.SupportFire_Healer, new ProjectileRes_SupportFire_Healer());
        resources.Add(eProjectileType.SupportFire_Attacker, new ProjectileRes_SupportFire_Attacker());

        // 補給箱
        resources.Add(eProjectileType.SupplyBox_Meteor, new ProjectileRes_SupplyBox_Meteor());

        // 人
        resources.Add(eProjectileType.Troop_Missile, new ProjectileRes_Troop_Missile());
        resources.Add(eProjectileType.Troop_Missile_BySpace, new ProjectileRes_Troop_Missile_BySpace());
        resources.Add(eProjectileType.Troop_Missile_ByEvil, new ProjectileRes_Troop_Missile_ByEvil());

        // 敵軍首領
        resources.Add(eProjectileType.BossGeneral_Missile, new ProjectileRes_BossGeneral_Missile());
        resources.Add(eProjectileType.BossGeneral_Missile_Back, new ProjectileRes_BossGeneral_Missile_Back());

        // The dictionary is published only after every entry has been added.
        this.projectileResources = resources;
    }

    /// <summary>取得子彈資料(取得時會依獸ID做調整, 再回傳)</summary>
    public ProjectileRes GetProjectileResByBeastID(eProjectileType type, int beastId)
    {
        // The type must be registered, since the indexer returns null for unknown types.
        ProjectileRes res = this[type];
        // This changes the shared instance itself. A reference handed out earlier for this type
        // now sees the new beast's prefab. If the ID matches none of the instance's branches, the
        // previous choice stays.
        res.ChangeProjectilePrefabByBeastId(beastId);

        return res;
    }
}
