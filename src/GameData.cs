/*
 * Holds the game's balance data and turns it into live stats. The constructor sets hard-coded
 * constants, skill entries and unlock thresholds, and seeds every battle and lobby status with 0.
 * ParseTables then decrypts the bundled table assets, checks each one against a hash listed in an
 * index table, and fills the ID-keyed dictionaries through one setter per table.
 * ReloadStatusValues combines those tables with the player's upgrade and invention levels from
 * UserProperty into BattleStatusDic and LobbyStatusDic. Many beast, cost and wreck getters read
 * those two dictionaries, so they return base values until a reload has run after each level
 * change. SetGameSpeedBuff writes Time.timeScale from whichever speed buffs are active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperEasyEncryption;
using System.Globalization;
using System.IO;
using UnityEngine;

public class GameData
{
    public GameData()
    {
        // Boss IDs listed in the same order as the BossReward keys set further down. Each one lies
        // in the 4100000 to 4200000 band, which FindWreckPrefabByID sends to BossDic.
        // GetRelevantBossStatus folds these IDs into the wreck range to borrow a wreck's stats.
        BossKeyIDList = new List<int>()
        {
            4101301,
            4102301,
            4103301,
            4104301,
            4105301,
            4106301,
            4107301,
            4108301,
            4109301,
            4100301,
        };
        
        // These dictionaries start empty. ParseTables fills the table-backed ones through the
        // Set*Table methods, and each setter uses Dictionary.Add, so a second ParseTables run on
        // the same instance throws on the first repeated key. Nothing in this class fills the
        // GameObject dictionaries or TroopDBDic; FindWreckPrefabByID only reads them by ID range.
        MapDic = new Dictionary<int, MapDB>(); 
        WreckDic = new Dictionary<int, GameObject>();
        BollardDic = new Dictionary<int, GameObject>();
        TroopDBDic = new Dictionary<int, TroopDB>();
        ProbDic = new Dictionary<int, GameObject>();
        BossDic = new Dictionary<int, GameObject>();
        BuildingDic = new Dictionary<int, BuildingStatusDB>();
        BeastDic = new Dictionary<int, BeastStatusDB>();
        MutantChangeDic = new Dictionary<int, MutantDB>();
        EquipItemDic = new Dictionary<int, EquipItemDB>();
        BattleFactorDic = new Dictionary<int, BattleFactorDB>();
        BattleFactorGemDic = new Dictionary<int, BattleFactorDB>();
        CriChanceGoldDic = new Dictionary<int, CriChanceDB>();
        CriChanceGemDic = new Dictionary<int, CriChanceDB>();
        AutoAttackTimeDic = new Dictionary<int, AutoAttackTimeDB>();
        CreatorDic = new Dictionary<int, CreatorTableDB>();
        CreatorAutoDic = new Dictionary<int, CreatorAutoDB>();
        LobbySpaceDic = new Dictionary<int, LobbySpaceDB>();
        CreatorUpgradeDic = new Dictionary<int, CreatorUpgradeDB>();
        UpgradeChanceDic = new Dictionary<int, UpgradeChanceDB>();
        AccountDic = new Dictionary<int, AccountDB>();
        MeatGoldDic = new Dictionary<int, MeatGoldDB>();
        MeatEggDic = new Dictionary<int, MeatEggDB>();
        // ShopDic is the only table keyed by string: SetShopTable uses the raw first column as the
        // key without parsing it.
        ShopDic = new Dictionary<string, ShopDB>();
        QuestDic = new Dictionary<eQuest, QuestDB>();
        TraitDic = new Dictionary<eTraitType, TraitDB>();
        ChangeTraitCostDic = new Dictionary<int, TraitGemCostDB>();
        InventionDic = new Dictionary<eInvent, InventionDB>();
        LocalizeDic = new Dictionary<int, LocalizeDB>();
        // Both status dictionaries get one 0 entry per enum member at the end of the constructor,
        // before any table is loaded.
        BattleStatusDic = new Dictionary<eBattleStatus, float>();
        LobbyStatusDic = new Dictionary<eLobbyStatus, float>();
        // Skill entries keyed by beast ID, with each base ID (ending in 0) paired with ID + 1,
        // which is the ID NewbieID produces on a mutant roll. GetSkillAttrByBeastID copies Chance
        // into ActChance and Value into Constant. For damage skills, GetBeastSkillDamageAmount
        // multiplies Constant by attack power and divides it by the projectile's AffectCount. For
        // example, Value 2 on a projectile with AffectCount 6 gives 2 × 300 / 6 = 100 per hit at
        // power 300. For AttackGoldUp, GetBeastHitLootGold adds Constant straight onto the loot
        // rate.
        SkillDic = new Dictionary<int, SkillDB>()
        {
            { 1000010, new SkillDB(){Type = eSkillType.StrongFist, Chance = 0.15f, Value = 2f} },
            { 1000011, new SkillDB(){Type = eSkillType.Rush, Chance = 0.25f, Value = 0.0f} },
            { 1000020, new SkillDB(){Type = eSkillType.ElectricWave, Chance = 0.15f, Value = 3f} },
            { 1000021, new SkillDB(){Type = eSkillType.ElectricWave, Chance = 0.2f, Value = 3f} },
            { 1000030, new SkillDB(){Type = eSkillType.HealSelf, Chance = 0.1f, Value = 0.1f} },
            { 1000031, new SkillDB(){Type = eSkillType.HealSelf, Chance = 0.1f, Value = 0.15f} },
            { 1000040, new SkillDB(){Type = eSkillType.OffensePowerUp, Chance = 0.2f, Value = 2f} },
            { 1000041, new SkillDB(){Type = eSkillType.CarpetBoming, Chance = 0.03f, Value = 10f} },
            { 1000050, new SkillDB(){Type = eSkillType.PowerWave, Chance = 0.4f, Value = 1f} },
            { 1000051, new SkillDB(){Type = eSkillType.AttackGoldUpWhole, Chance = 0.3f, Value = 0.75f} },
            { 1000060, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.1f, Value = 3f} },
            { 1000061, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.2f, Value = 2.25f} },
            { 1000070, new SkillDB(){Type = eSkillType.SonicBoom, Chance = 0.25f, Value = 2f} },
            { 1000071, new SkillDB(){Type = eSkillType.SonicBoom, Chance = 0.2f, Value = 2.5f} },
            { 1000080, new SkillDB(){Type = eSkillType.ThrowBolt, Chance = 0.4f, Value = 1.6f} },
            { 1000081, new SkillDB(){Type = eSkillType.ThrowBolt, Chance = 0.2f, Value = 2.5f} },
            { 1000090, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.1f, Value = 3.5f} },
            { 1000091, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.5f, Value = 1.6f} },
            { 1000100, new SkillDB(){Type = eSkillType.ThrowRock, Chance = 0.25f, Value = 4f} },
            { 1000101, new SkillDB(){Type = eSkillType.AttackGoldUpWhole, Chance = 0.5f, Value = 0.5f} },
            { 1000110, new SkillDB(){Type = eSkillType.FireMissile, Chance = 0.25f, Value = 2f} },
            { 1000111, new SkillDB(){Type = eSkillType.FireMissile, Chance = 0.1f, Value = 5.5f} },
            { 1000120, new SkillDB(){Type = eSkillType.OffensePowerUp, Chance = 0.1f, Value = 3.0f} },
            { 1000121, new SkillDB(){Type = eSkillType.OffensePowerUp, Chance = 0.15f, Value = 3.0f} },
            { 1000130, new SkillDB(){Type = eSkillType.StrongFist, Chance = 0.10f, Value = 3.5f} },
            { 1000131, new SkillDB(){Type = eSkillType.StrongFist, Chance = 0.60f, Value = 1.5f} },
            { 1000140, new SkillDB(){Type = eSkillType.HealSelf_OnAttack, Chance = 0.05f, Value = 0.3f} },
            { 1000141, new SkillDB(){Type = eSkillType.HealSelf_OnAttack, Chance = 0.75f, Value = 0.02f} },
            { 1000150, new SkillDB(){Type = eSkillType.Cyclone, Chance = 0.3f, Value = 2f} },
            { 1000151, new SkillDB(){Type = eSkillType.Cyclone, Chance = 0.25f, Value = 2.5f} },
            { 1000160, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.35f, Value = 1.8f} },
            { 1000161, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.45f, Value = 1.7f} },
            { 1000170, new SkillDB(){Type = eSkillType.HealWhole, Chance = 0.11f, Value = 0.06f} },
            { 1000171, new SkillDB(){Type = eSkillType.OffensePowerUpWhole, Chance = 0.06f, Value = 1.8f} },
            { 1000180, new SkillDB(){Type = eSkillType.ThunderDrop, Chance = 0.2f, Value = 2.5f} },
            { 1000181, new SkillDB(){Type = eSkillType.ThunderDrop, Chance = 0.5f, Value = 1.8f} },
            { 1000190, new SkillDB(){Type = eSkillType.BoneRain, Chance = 0.08f, Value = 5f} },
            { 1000191, new SkillDB(){Type = eSkillType.BoneRain, Chance = 0.15f, Value = 4.25f} },
            { 1000200, new SkillDB(){Type = eSkillType.LaserBeam, Chance = 0.05f, Value = 8f} },
            { 1000201, new SkillDB(){Type = eSkillType.LaserBeam, Chance = 0.05f, Value = 10.0f} },
            { 1000210, new SkillDB(){Type = eSkillType.PrickleRise, Chance = 0.2f, Value = 2.5f} },
            { 1000211, new SkillDB(){Type = eSkillType.PrickleDrop, Chance = 0.2f, Value = 3f} },
            { 1000220, new SkillDB(){Type = eSkillType.ThrowRock, Chance = 0.3f, Value = 4f} },
            { 1000221, new SkillDB(){Type = eSkillType.Rush, Chance = 0.3f, Value = 0f} },
            { 1000230, new SkillDB(){Type = eSkillType.BatCyclone, Chance = 0.05f, Value = 8.5f} },
            { 1000231, new SkillDB(){Type = eSkillType.BatCyclone, Chance = 0.1f, Value = 6.0f} },
            { 1000240, new SkillDB(){Type = eSkillType.TurtlePrickle, Chance = 0.15f, Value = 3f} },
            { 1000241, new SkillDB(){Type = eSkillType.TurtlePrickle, Chance = 0.1f, Value = 5f} },
            { 1000250, new SkillDB(){Type = eSkillType.AttackGoldUp, Chance = 0.3f, Value = 4.0f} },
            { 1000251, new SkillDB(){Type = eSkillType.OffensePowerUpWhole, Chance = 0.1f, Value = 4f} },
            { 1000260, new SkillDB(){Type = eSkillType.BuckshotMissileNo, Chance = 0.1f, Value = 6.5f} },
            { 1000261, new SkillDB(){Type = eSkillType.BuckshotMissileMu, Chance = 0.2f, Value = 4f} },
            { 1000270, new SkillDB(){Type = eSkillType.BeamRainNo, Chance = 0.15f, Value = 4.5f} },
            { 1000271, new SkillDB(){Type = eSkillType.BeamRainMu, Chance = 0.1f, Value = 7.0f} },
            { 1000280, new SkillDB(){Type = eSkillType.HealSelf_OnAttack, Chance = 0.15f, Value = 0.12f} },
            { 1000281, new SkillDB(){Type = eSkillType.HealWhole, Chance = 0.1f, Value = 0.1f} },
            { 1000290, new SkillDB(){Type = eSkillType.GatlingGunNo, Chance = 0.07f, Value = 9f} },
            { 1000291, new SkillDB(){Type = eSkillType.GatlingGunMu, Chance = 0.1f, Value = 7.5f} },
            { 1000300, new SkillDB(){Type = eSkillType.SlashNo, Chance = 0.05f, Value = 30f} },
            { 1000301, new SkillDB(){Type = eSkillType.SlashMu, Chance = 0.03f, Value = 60f} },
            { 1000310, new SkillDB(){Type = eSkillType.OffensePowerUpWhole, Chance = 0.08f, Value = 5f} },
            { 1000311, new SkillDB(){Type = eSkillType.AttackGoldUpWhole, Chance = 0.4f, Value = 1f} },
            { 1000320, new SkillDB(){Type = eSkillType.ThunderRadiationNo, Chance = 0.2f, Value = 5f} },
            { 1000321, new SkillDB(){Type = eSkillType.ThunderRadiationMu, Chance = 0.3f, Value = 5.5f} },
            { 1000330, new SkillDB(){Type = eSkillType.SwordFlappingNo, Chance = 0.25f, Value = 4f} },
            { 1000331, new SkillDB(){Type = eSkillType.SwordFlappingMu, Chance = 0.25f, Value = 5f} },
            { 1000340, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.35f, Value = 1.8f} },
            { 1000341, new SkillDB(){Type = eSkillType.AttackSpeedUp, Chance = 0.4f, Value = 2f} },
            { 1000350, new SkillDB(){Type = eSkillType.EnergyWave, Chance = 0.35f, Value = 1.1f} },
            { 1000351, new SkillDB(){Type = eSkillType.RushAttack, Chance = 0.33f, Value = 2f} },
        };

        // Used by GetOfflineGold: only this share of the gold-per-minute rate is paid for time
        // away, and the same share is applied to the cap.
        LeaveRewardGoldRatio = 0.05f;
        LobbyBeastLayer = 11;
        LobbyLibraryLayer = 29;
        
        // WreckBaseID is the modulus GetRelevantBossStatus uses to fold a boss ID into the wreck
        // range. For example, 4101301 % 2000000 is 101301, and adding 2000000 gives 2101301.
        BeastBaseID = 1000000;
        WreckBaseID = 2000000;
        // SetBeastTable fills MaxStaminaTable at every index from 0 through this value. Each
        // beast's table must therefore hold BeastMaxLevel + 1 entries (2501), or the fill loop
        // runs past its end.
        BeastMaxLevel = 2500U;
        MaxUnionalbleBeast = 1000340;
        BeastSkillUseLevel = 100;
        // MutantChance in ReloadStatusValues scales this by the invention bonus: 0.01 + 0.01 × 0.5
        // = 0.015 when AddMutantChance gives 0.5.
        BasisMutantChance = 0.01f;
        OverClockCost = 3000;
        EquipInventoryUnlockCost = 300;

        // These two rewards are plain fields, unlike the readonly constants around them, so other
        // code can change them at run time.
        ADCandyReward = 100;
        ADCandyReward2 = 200;
        // CreatorTime multiplies this base by the CreatorTime lobby status. ReduceTime 20 gives 1
        // − 0.2 = 0.8, so a creation takes 10 × 0.8 = 8 seconds of the same unit.
        BaseNewbieProductTime = 10f;
        // GetSupplyBoxMeteoDamageAmount takes this share of the leftmost live wreck's MaxHP and
        // splits it across the meteor's six hits. That is 0.75 / 6 = 12.5% of MaxHP per hit.
        SupplyBoxMeteorPower = 0.75f;
        BasisSupportFirePowerA = 8.5f;
        BasisSupportFirePowerB = 0.5f;
        BasisSupportFirePowerC = 1f;
        // Filled by SetBeastTable with one entry per beast row, taken from the column that follows
        // FirstUnionReward.
        BeastSetReward = new Dictionary<int, int>();
        // Keyed by the same IDs as BossKeyIDList. The rewards rise by 400 per boss in list order,
        // ending at 4000 for 4100301.
        BossReward = new Dictionary<int, int>();
        BossReward.Add(4101301, 400);
        BossReward.Add(4102301, 800);
        BossReward.Add(4103301, 1200);
        BossReward.Add(4104301, 1600);
        BossReward.Add(4105301, 2000);
        BossReward.Add(4106301, 2400);
        BossReward.Add(4107301, 2800);
        BossReward.Add(4108301, 3200);
        BossReward.Add(4109301, 3600);
        BossReward.Add(4100301, 4000);
        InventPickCost = 100;
        // Relative pick weights for the twenty invention types. GetChanceSumInventItem adds them
        // up, minus any excluded types. With nothing excluded the sum is 1420, so AddAtk's 100 is
        // 100 / 1420 of the total.
        InventPickBasePercentDic = new Dictionary<eInvent, int>()
        {
            { eInvent.AddAtk, 100 },
            { eInvent.AddStageRecovery, 100 },
            { eInvent.WreckHitGoldChance, 100 },
            { eInvent.WreckHitGoldRatio, 50 },
            { eInvent.WreckHitMeatChance, 30 },
            { eInvent.OfflineGold, 100 },
            { eInvent.WreckBreakGoldChance, 100 },
            { eInvent.WreckBreakGoldRatio, 100 },
            { eInvent.WreckBreakCandyChance, 75 },
            { eInvent.WreckBreakMeatChance, 75 },
            { eInvent.AddUpgradeChance, 10 },
            { eInvent.AddSupplyBoxChance, 50 },
            { eInvent.ReduceUnionCost, 50 },
            { eInvent.ReduceSupportSkillCooltimeA, 100 },
            { eInvent.ReduceSupportSkillCooltimeB, 100 },
            { eInvent.ReduceSupportSkillCooltimeC, 100 },
            { eInvent.ReduceCookTIme, 50 },
            { eInvent.AddMutantChance, 20 },
            { eInvent.AddCriRatio, 100 },
            { eInvent.ReduceBeastLevelUpCost, 10 },
        };

        // The values add up to 173 rather than 100, so a drawing caller has to treat them as
        // relative weights rather than percentages.
        SupplyBoxItemChanceDic = new Dictionary<eSupplyBoxType, float>()
        {
            { eSupplyBoxType.Gold, 20 },
            { eSupplyBoxType.SuperGold, 3 },
            { eSupplyBoxType.Meat, 25 },
            { eSupplyBoxType.Candy, 10 },
            { eSupplyBoxType.BeastHeal, 25 },
            { eSupplyBoxType.BeastSuperHeal, 15 },
            { eSupplyBoxType.SpeedUp, 25 },
            { eSupplyBoxType.Meteo, 25 },
            { eSupplyBoxType.Ads, 25 },
        };
        // The two quests listed here are the only members of this list; nothing in this class
        // reads it.
        MeatRewardQuest = new List<eQuest>()
        {
            eQuest.NewBeast,
            eQuest.NewMutant,
        };

        // One integer threshold per quest, rising from 0 to 35. The unit these thresholds are
        // compared against is decided by the code that reads them.
        QuestActiveDic = new Dictionary<eQuest, int>()
        {
            { eQuest.SumBeastLevel, 0 },
            { eQuest.BeastSpace, 0 },
            { eQuest.CreateBeast, 3 },
            { eQuest.NewBeast, 3 },
            { eQuest.Stage, 5 },
            { eQuest.UnionBeast, 8 },
            { eQuest.AccountLevel, 10 },
            { eQuest.UseSupport, 15 },
            { eQuest.EquipFind, 20 },
            { eQuest.EquipCook, 20 },
            { eQuest.InventProgress, 30 },
            { eQuest.NewMutant, 35 },
        };
        // Unlock thresholds for lobby functions. OverClock's 2000 sits far above the rest, and
        // IsLobbyStatusMaxLevel never reports OverClock as maxed.
        CreateFuncActiveDic = new Dictionary<eLobbyStatus, int>()
        {
            { eLobbyStatus.Space, 0 },
            { eLobbyStatus.CreatorMaxCount, 4 },
            { eLobbyStatus.CreatorTime, 7 },
            { eLobbyStatus.AutoUnion, 12 },
            { eLobbyStatus.AutoCreate, 14 },
            { eLobbyStatus.CreatorUpgrade, 30 },
            { eLobbyStatus.UnionUpgradeChance, 50 },
            { eLobbyStatus.OverClock, 2000 },
        };
        // Unlock thresholds for battle upgrade items. Paired gold and candy items share a
        // threshold at 10, 15 and 60.
        BattleFuncActiveDic = new Dictionary<eBattleItem, int>()
        {
            { eBattleItem.GoldPower, 0 },
            { eBattleItem.GoldSupportPowerA, 6 },
            { eBattleItem.CandyPower, 8 },
            { eBattleItem.GoldCriChance, 10 },
            { eBattleItem.CandyCriChance, 10 },
            { eBattleItem.GoldCriRatio, 15 },
            { eBattleItem.CandyCriRatio, 15 },
            { eBattleItem.GoldSupportPowerB, 20 },
            { eBattleItem.CandyRecoveryLobby, 25 },
            { eBattleItem.GoldSupportPowerC, 35 },
            { eBattleItem.CandyRecoveryBattle, 40 },
            { eBattleItem.GoldLootRatio, 60 },
            { eBattleItem.CandyLootRatio, 60 },
        };

        BeastDeleteUnlockLevel = 65;
        RewardTabUnlockLevel = 2;
        EquipFindAllowAccountLevel = 20;
        EquipItemMaxLevel = 30;

        // Keys 101 to 110 map to thresholds. The first two are 0 and so open from the start; the
        // rest step up to 400.
        SetSlotUnlockStageDic = new Dictionary<int, int>()
        {
            { 101, 0 },
            { 102, 0 },
            { 103, 60 },
            { 104, 80 },
            { 105, 100 },
            { 106, 120 },
            { 107, 150 },
            { 108, 200 },
            { 109, 300 },
            { 110, 400 },
        };

        // Five lane slots keyed 0 to 4. Slot 0 is open at 0, and the others open at thresholds 2,
        // 5, 10 and 20.
        LaneSlotUnlockStageDic = new Dictionary<int, int>()
        {
            { 0, 0 },
            { 1, 2 },
            { 2, 5 },
            { 3, 10 },
            { 4, 20 },
        };

        // Equipment loot chance per situation key 1 to 5, given as fractions. For example, 0.05
        // means a 1-in-20 chance for situation 2.
        LootChanceEquipSituationDic = new Dictionary<int, float>()
        {
            { 1, 0.0009f },
            { 2, 0.05f },
            { 3, 0.001f },
            { 4, 0.0005f },
            { 5, 0.005f },
        };

        // Base durations for timed effects. GetBattleSupportFireCoolTime scales the A, B and C
        // entries by the matching invention value. BattleAssistA's 180 seconds becomes 180 × (1 −
        // 0.2) = 144 seconds at a 0.2 factor. The D entry is in seconds, while every other entry
        // is in minutes.
        CoolTimeDic = new Dictionary<eCoolTime, TimeSpan>()
        {
            { eCoolTime.ADSpeedBuff, TimeSpan.FromMinutes(20) },
            { eCoolTime.ADGoldBuff, TimeSpan.FromMinutes(20) },
            { eCoolTime.ADCandy, TimeSpan.FromMinutes(10) },
            { eCoolTime.ADRecovery, TimeSpan.FromMinutes(20) },
            { eCoolTime.BattleAssistA, TimeSpan.FromMinutes(3) },
            { eCoolTime.BattleAssistB, TimeSpan.FromMinutes(5) },
            { eCoolTime.BattleAssistC, TimeSpan.FromMinutes(7) },
            { eCoolTime.BattleAssistD, TimeSpan.FromSeconds(11) },
            { eCoolTime.EquipCook, TimeSpan.FromMinutes(60) },
        };

        // Overclock timing values, kept separate from CoolTimeDic.
        WorkTimeOverClock = TimeSpan.FromSeconds(60);
        OverClockCreateTime = 0.15f;
        OverClockAutoCreateTime = 0.25f;
        OverClockAutoUnionTime = 0.2f;
        InvincibilityCost = 200;
        // Multiplier that GetBeastGoldLootRatio applies to the whole loot ratio while the
        // ADGoldBuff cooldown is running. A ratio of 1.5 becomes 2.025.
        ADGoldBuff = 1.35f;
        // Share of troops placed behind wrecks. GetRelevantTroopCount gives the behind area 20% of
        // the troops and the front 80%. GetBossPower and GetParkingTowerBossPower also scale troop
        // DPS by it.
        BattleTroopBehindWreckRatio = 0.2f;
        // Seeding every enum member with 0 means later indexer reads never throw
        // KeyNotFoundException, even for members that ReloadStatusValues has no case for.
        // Dictionary.Add throws if two enum members share a numeric value, because Enum.GetValues
        // returns both.
        Array array = Enum.GetValues(typeof(eBattleStatus));
        foreach (eBattleStatus item in array)
        {
            BattleStatusDic.Add(item, 0f);
        }
        array = Enum.GetValues(typeof(eLobbyStatus));
        foreach (eLobbyStatus item in array)
        {
            LobbyStatusDic.Add(item, 0f);
        }
    }

    /// <summary>
    /// Reads through to App.Instance.BeastElements on every access; nothing is cached in this
    /// class.
    /// </summary>
    public List<int> BeastKeyIDList { get { return App.Instance.BeastElements.KeyIDList; } }
    public List<int> BossKeyIDList;

    public Dictionary<int, MapDB> MapDic;
    public Dictionary<int, GameObject> WreckDic;
    public Dictionary<int, GameObject> BollardDic;
    public Dictionary<int, TroopDB> TroopDBDic;
    public Dictionary<int, GameObject> ProbDic;
    public Dictionary<int, GameObject> BossDic;
    public Dictionary<int, BuildingStatusDB> BuildingDic;
    public Dictionary<int, BeastStatusDB> BeastDic;
    public Dictionary<int, MutantDB> MutantChangeDic;
    public Dictionary<int, EquipItemDB> EquipItemDic;
    public Dictionary<int, BattleFactorDB> BattleFactorDic;
    public Dictionary<int, BattleFactorDB> BattleFactorGemDic;
    public Dictionary<int, CriChanceDB> CriChanceGoldDic;
    public Dictionary<int, CriChanceDB> CriChanceGemDic;
    public Dictionary<int, AutoAttackTimeDB> AutoAttackTimeDic;
    public Dictionary<int, CreatorTableDB> CreatorDic;
    public Dictionary<int, CreatorAutoDB> CreatorAutoDic;
    public Dictionary<int, LobbySpaceDB> LobbySpaceDic;
    public Dictionary<int, CreatorUpgradeDB> CreatorUpgradeDic;
    public Dictionary<int, UpgradeChanceDB> UpgradeChanceDic;
    public Dictionary<int, AccountDB> AccountDic;
    public Dictionary<int, MeatGoldDB> MeatGoldDic;
    public Dictionary<int, MeatEggDB> MeatEggDic;
    public Dictionary<string, ShopDB> ShopDic;
    public Dictionary<eQuest, QuestDB> QuestDic;
    public Dictionary<eTraitType, TraitDB> TraitDic;
    public Dictionary<int, TraitGemCostDB> ChangeTraitCostDic;

    public Dictionary<eInvent, InventionDB> InventionDic;

    public Dictionary<int, LocalizeDB> LocalizeDic;

    /// <summary>
    /// Bonus fractions recomputed by ReloadStatusValues and read by the beast stat getters. Most
    /// are added as a multiple of the base stat, for example total = base × (1 + bonus + equip).
    /// </summary>
    public Dictionary<eBattleStatus, float> BattleStatusDic;
    /// <summary>
    /// Lobby values written by ReloadStatusValues: counts, multipliers and chances. CreatorUpgrade
    /// and OverClock have no case there, so they keep the 0 seeded in the constructor.
    /// </summary>
    public Dictionary<eLobbyStatus, float> LobbyStatusDic;

    public Dictionary<int, SkillDB> SkillDic;

    public readonly float LeaveRewardGoldRatio;
    public readonly int LobbyBeastLayer;
    public readonly int LobbyLibraryLayer;
    public readonly int BeastBaseID;
    public readonly int WreckBaseID;
    public readonly uint BeastMaxLevel;
    public readonly int MaxUnionalbleBeast;
    public readonly int BeastSkillUseLevel;
    public readonly float BasisMutantChance;
    /// <summary>
    /// The smallest beast ID in the Beast table. SetBeastTable starts it at int.MaxValue and lowers
    /// it row by row. NewbieID builds every newly created beast's ID from it.
    /// </summary>
    private int defaultNewBeastID;
    public readonly int OverClockCost;
    public readonly int EquipInventoryUnlockCost;
    public int ADCandyReward;
    public int ADCandyReward2;
    public readonly float BaseNewbieProductTime;
    /// <summary>
    /// Base supply box chance of about one third. BonusBoxPercent scales it by (1 + invention
    /// value), so a 0.5 factor gives roughly 0.5.
    /// </summary>
    private const float supplyBoxShowChance = 0.333333f;
    public readonly float SupplyBoxMeteorPower;
    public readonly float BasisSupportFirePowerA;
    public readonly float BasisSupportFirePowerB;
    public readonly float BasisSupportFirePowerC;
    /// <summary>
    /// Filled row by row in SetBeastTable. A duplicate beast ID throws on Add.
    /// </summary>
    public Dictionary<int, int> BeastSetReward;
    public Dictionary<int, int> BossReward;
    public readonly int InventPickCost;
    public readonly Dictionary<eInvent, int> InventPickBasePercentDic;
    public readonly Dictionary<eSupplyBoxType, float> SupplyBoxItemChanceDic;
    public readonly List<eQuest> MeatRewardQuest;
    public readonly Dictionary<eQuest, int> QuestActiveDic;
    public readonly Dictionary<eLobbyStatus, int> CreateFuncActiveDic;
    public readonly Dictionary<eBattleItem, int> BattleFuncActiveDic;
    public readonly int BeastDeleteUnlockLevel;
    public readonly int RewardTabUnlockLevel;
    public readonly int EquipFindAllowAccountLevel;
    public readonly int EquipItemMaxLevel;
    public readonly Dictionary<int, int> SetSlotUnlockStageDic;
    public readonly Dictionary<int, int> LaneSlotUnlockStageDic;
    public readonly Dictionary<int, float> LootChanceEquipSituationDic;

    //eCooltime enum을 parsing해서 붙이면 활용도는 늘겠지만 인게임 중간 바꾸는 경우는 없는 유일한 목록이다.
    public readonly Dictionary<eCoolTime, TimeSpan> CoolTimeDic;
    public readonly TimeSpan WorkTimeOverClock;
    public readonly float OverClockCreateTime;
    public readonly float OverClockAutoCreateTime;
    public readonly float OverClockAutoUnionTime;
    public readonly int InvincibilityCost;
    public readonly float ADGoldBuff;
    /// <summary>
    /// Speed ratios in tenths. SetGameSpeedBuff adds the active extras to the default 10 and
    /// divides by 10. With all three active, 10 + 3 + 5 + 5 = 23 gives a time scale of 2.3.
    /// </summary>
    private const int gameSpeedBuffRatioDefault = 10;
    private const int gameSpeedBuffRatioSupplyBox = 3;
    private const int gameSpeedBuffRatioPurchase = 5;
    private const int gameSpeedBuffRatioAD = 5;
    public readonly float BattleTroopBehindWreckRatio;
    /// <summary>
    /// When set, GetMutantChance returns 1 before any other check, so every NewbieID roll produces
    /// the mutant ID.
    /// </summary>
    public bool IsCheatModeMutantChance;



    /// <summary>
    /// Rebuilds both status dictionaries from the current upgrade and invention levels. It must run
    /// after ParseTables, and again after any level change, because the stat getters read only the
    /// stored results. Each level is used directly as a table key, so every reachable level,
    /// including 0, needs a row. The exceptions are branches that test lv &lt;= 0 first; those skip
    /// the lookup and use 0.
    /// </summary>
    public void ReloadStatusValues()
    {
        foreach (eBattleStatus i in Enum.GetValues(typeof(eBattleStatus)))
        {
            switch (i)
            {
                case eBattleStatus.Power:
                    {
                        //lvUp stat
                        int goldLvup = UserProperty.BattleFuncLevel[eBattleItem.GoldPower].Value;
                        // Power adds the gold upgrade row, the candy upgrade row and the invention
                        // factor. GetBeastPower then uses the sum as a multiple of the beast's
                        // base power: base 100 with 0.5 here and 0.2 from equipment gives 100 + 50
                        // + 20 = 170.
                        int gemLvup = UserProperty.BattleFuncLevel[eBattleItem.CandyPower].Value;
                        float battleSumGoldItem = BattleFactorDic[goldLvup].AddPower;
                        float battleSumGemItem = BattleFactorGemDic[gemLvup].AddPower;
                        //invent stat
                        float inventIncreaseValue = GetInventionValue(eInvent.AddAtk);
                        BattleStatusDic[i] = battleSumGoldItem + battleSumGemItem + inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.CriChance:
                    {
                        //lvUp stat
                        int goldLvup = UserProperty.BattleFuncLevel[eBattleItem.GoldCriChance].Value;
                        // The crit chance bonus comes only from the two upgrade lines; no
                        // invention feeds it. GetBeastCriChance applies it as a multiple of each
                        // beast's own base chance.
                        int gemLvup = UserProperty.BattleFuncLevel[eBattleItem.CandyCriChance].Value;
                        float value_1 = CriChanceGoldDic[goldLvup].AddChance;
                        float value_2 = CriChanceGemDic[gemLvup].AddChance;
                        BattleStatusDic[i] = value_1 + value_2;
                    }
                    break;
                case eBattleStatus.CriRatio:
                    {
                        // The crit ratio bonus uses the same factor tables as Power, plus
                        // AddCriRatio. GetBeastCriRatio adds it on top of a flat 1.1 rather than
                        // scaling a base value.
                        int goldLvup = UserProperty.BattleFuncLevel[eBattleItem.GoldCriRatio].Value;
                        int gemLvup = UserProperty.BattleFuncLevel[eBattleItem.CandyCriRatio].Value;
                        float value_1 = BattleFactorDic[goldLvup].AddCriticalRatio;
                        float value_2 = BattleFactorGemDic[gemLvup].AddCriticalRatio;

                        float inventIncreaseValue = GetInventionValue(eInvent.AddCriRatio);
                        BattleStatusDic[i] = value_1 + value_2 + inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.GoldLootChance:
                    {
                        //invent stat
                        float inventIncreaseValue = GetInventionValue(eInvent.WreckHitGoldChance);
                        // These statuses come only from inventions, so they stay 0 until the
                        // matching invention reaches level 1 (GetInventionValue returns 0 at level
                        // 0 or below).
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.GoldLootRatio:
                    {
                        //lvUp stat
                        int goldLvup = UserProperty.BattleFuncLevel[eBattleItem.GoldLootRatio].Value;
                        // The gold loot ratio bonus adds both upgrade lines and the
                        // WreckHitGoldRatio invention. GetBeastGoldLootRatio applies it to a base
                        // ratio of 1.
                        int gemLvup = UserProperty.BattleFuncLevel[eBattleItem.CandyLootRatio].Value;
                        float battleSumGoldItem = BattleFactorDic[goldLvup].AddGoldLootRatio;
                        float battleSumGemItem = BattleFactorGemDic[gemLvup].AddGoldLootRatio;
                        //invent stat
                        float inventIncreaseValue = GetInventionValue(eInvent.WreckHitGoldRatio);
                        BattleStatusDic[i] = battleSumGoldItem + battleSumGemItem + inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.MeatLootChance:
                    {
                        //invent stat
                        float inventIncreaseValue = GetInventionValue(eInvent.WreckHitMeatChance);
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.Recovery:
                    {
                        // Battle recovery has no gold upgrade line: only the candy item's row and
                        // the stage-recovery invention feed it.
                        int gemLvup = UserProperty.BattleFuncLevel[eBattleItem.CandyRecoveryBattle].Value;
                        float battleSumGemItem = BattleFactorGemDic[gemLvup].AddBattleRecovery;
                        float inventIncreaseValue = GetInventionValue(eInvent.AddStageRecovery);
                        BattleStatusDic[i] = battleSumGemItem + inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.BonusBoxPercent:
                    {
                        float inventIncreaseValue = GetInventionValue(eInvent.AddSupplyBoxChance);
                        // The invention scales the base chance instead of adding to it. A factor
                        // of 0.5 gives 0.333333 + 0.1666665 ≈ 0.5, and a factor of 0 leaves the
                        // base third.
                        BattleStatusDic[i] = supplyBoxShowChance + (supplyBoxShowChance * inventIncreaseValue);
                    }
                    break;
                case eBattleStatus.WreckDropGoldChance:
                    {
                        float inventIncreaseValue = GetInventionValue(eInvent.WreckBreakGoldChance);
                        // Stored unchanged from the invention factor, so these wreck-break values
                        // equal the factor for the current level.
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.WreckDropGoldRatio:
                    {
                        float inventIncreaseValue = GetInventionValue(eInvent.WreckBreakGoldRatio);
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.WreckDropCandyChance:
                    {
                        float inventIncreaseValue = GetInventionValue(eInvent.WreckBreakCandyChance);
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.WreckDropMeatChance:
                    {
                        float inventIncreaseValue = GetInventionValue(eInvent.WreckBreakMeatChance);
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.ReduceSupportCoolA:
                    {
                        // Stored for display and lookup. GetBattleSupportFireCoolTime reads the
                        // same inventions directly rather than these entries.
                        float inventIncreaseValue = GetInventionValue(eInvent.ReduceSupportSkillCooltimeA);
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.ReduceSupportCoolB:
                    {
                        float inventIncreaseValue = GetInventionValue(eInvent.ReduceSupportSkillCooltimeB);
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.ReduceSupportCoolC:
                    {
                        float inventIncreaseValue = GetInventionValue(eInvent.ReduceSupportSkillCooltimeC);
                        BattleStatusDic[i] = inventIncreaseValue;
                    }
                    break;
                case eBattleStatus.AddSupportPowerA:
                    {
                        // Support powers come only from the gold factor table. The A and C values
                        // go out unscaled as projectile damage; B is multiplied by 30 for healing.
                        int goldLvup = UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerA].Value;
                        float value_1 = BattleFactorDic[goldLvup].AddSupportPowerA;
                        BattleStatusDic[i] = value_1;

                    }
                    break;
                case eBattleStatus.AddSupportPowerB:
                    {
                        int goldLvup = UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerB].Value;
                        float value_1 = BattleFactorDic[goldLvup].AddSupportPowerB;
                        BattleStatusDic[i] = value_1;

                    }
                    break;
                case eBattleStatus.AddSupportPowerC:
                    {
                        int goldLvup = UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerC].Value;
                        float value_1 = BattleFactorDic[goldLvup].AddSupportPowerC;
                        BattleStatusDic[i] = value_1;
                    }
                    break;
            }
        }

        foreach (eLobbyStatus i in Enum.GetValues(typeof(eLobbyStatus)))
        {
            // The level is read for every lobby member before the switch, including those whose
            // case ignores it, so LobbyFuncLevel must answer for each member.
            int lvOfLobbyFuncItem = UserProperty.LobbyFuncLevel[i].Value;
            switch (i)
            {
                case eLobbyStatus.Space:
                    // Stored as a float to share the dictionary. LobbySpace and CreatorMaxStack
                    // round these back to int.
                    LobbyStatusDic[i] = (float)LobbySpaceDic[lvOfLobbyFuncItem].MaxCount;
                    break;
                case eLobbyStatus.CreatorMaxCount:
                    LobbyStatusDic[i] = (float)CreatorDic[lvOfLobbyFuncItem].StackCount;
                    break;
                case eLobbyStatus.CreatorTime:
                    {
                        // Level 0 skips the table and keeps the full multiplier of 1. At a higher
                        // level, a ReduceTime of 20 (a percentage) turns into a 0.8 multiplier on
                        // BaseNewbieProductTime.
                        float reduceTime = lvOfLobbyFuncItem <= 0 ? 0.0f : this.CreatorDic[lvOfLobbyFuncItem].ReduceTime;
                        LobbyStatusDic[i] = 1.0f - (reduceTime * 0.01f);
                    }
                    break;
                case eLobbyStatus.AutoUnion:
                    // AutoUnion and AutoCreate read two columns of the same CreatorAutoDic row,
                    // but each uses its own function level.
                    LobbyStatusDic[i] = CreatorAutoDic[lvOfLobbyFuncItem].AutoUnionTime;
                    break;
                case eLobbyStatus.AutoCreate:
                    LobbyStatusDic[i] = CreatorAutoDic[lvOfLobbyFuncItem].AutoCreateTime;
                    break;
                case eLobbyStatus.DiscountComposite:
                    {
                        // Multiplier on union cost: 1 minus the invention value. A 0.3 factor
                        // gives 0.7, so GetBeastUnionCost turns a cost of 1000 into 700.
                        float reduceInventValue = GetInventionValue(eInvent.ReduceUnionCost);
                        LobbyStatusDic[i] = 1.0f - reduceInventValue;
                    }
                    break;
                case eLobbyStatus.UnionUpgradeChance:
                    {
                        // The table holds percentages while the invention adds a fraction. At
                        // level 3 with UpgradeChance 15 and an invention value of 0.05, the result
                        // is 0.15 + 0.05 = 0.2. At level 0 only the invention part remains.
                        float raw_chance = lvOfLobbyFuncItem <= 0 ? 0.0f : UpgradeChanceDic[lvOfLobbyFuncItem].UpgradeChance;
                        float addInventValue = GetInventionValue(eInvent.AddUpgradeChance);

                        raw_chance = raw_chance * 0.01f + addInventValue;

                        LobbyStatusDic[i] = raw_chance;
                    }
                    break;
                case eLobbyStatus.MutantChance:
                    {
                        float reduceInventValue = GetInventionValue(eInvent.AddMutantChance);
                        // Same scaling as BonusBoxPercent. The result is the base that
                        // GetMutantChance adds its level bonus to.
                        LobbyStatusDic[i] = BasisMutantChance + (BasisMutantChance * reduceInventValue);
                    }
                    break;
                case eLobbyStatus.Recovery:
                    {
                        // Lobby recovery is driven by the candy battle item CandyRecoveryLobby, so
                        // it reads BattleFuncLevel even though it is a lobby status.
                        int gemLvup = UserProperty.BattleFuncLevel[eBattleItem.CandyRecoveryLobby].Value;
                        float battleSumGemItem = BattleFactorGemDic[gemLvup].AddLobbyRecovery;
                        LobbyStatusDic[i] = battleSumGemItem;
                    }
                    break;
                case eLobbyStatus.ReduceBeastLevelUpCost:
                    {
                        // Stored as a fraction. GetBeastLevelUpCost multiplies the cost by 1 minus
                        // this value.
                        float reduceValue = GetInventionValue(eInvent.ReduceBeastLevelUpCost);
                        LobbyStatusDic[i] = reduceValue;
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// Exposes ParseInfo.AddressDic, which holds two strings per table. ParseTables reads that
    /// dictionary directly and passes the two strings as the decrypt call's second and third
    /// arguments.
    /// </summary>
    private static Dictionary<eTable, string[]> addressDic { get { return ParseInfo.AddressDic; } }


    /// <summary>
    /// Loads every game table in two phases. First it decrypts the Index table, whose rows list
    /// each data table's name and hash, and decrypts and hash-checks every listed table. A decrypt
    /// exception, an unknown table name or a hash mismatch returns false before any game dictionary
    /// is touched. Only after every check passes does it split the tables into rows and hand them
    /// to the setters. A table type that is missing from the index throws KeyNotFoundException at
    /// the split step instead of returning false.
    /// </summary>
    public bool ParseTables()
    {
        // GetAllTables supplies one TextAsset per eTable, including Index. Every type named in the
        // index must be present, or the indexer throws.
        Dictionary<eTable, TextAsset> encryptedTables = Assets.GetAllTables();
        Dictionary<eTable, List<string[]>> tables = new Dictionary<eTable, List<string[]>>();
        Dictionary<eTable, string> decryptedTables = new Dictionary<eTable, string>();

        string indexText = encryptedTables[eTable.Index].text;
        string value = string.Empty;
        eTable tableType = eTable.Index;
        try
        {
            // Any exception from the decrypt call, such as a wrong key or a corrupted asset, turns
            // into a false result. The caller only learns that loading failed, not why.
            value = SuperEasyEncryption.Encryption.Encrypt.DecryptAESPKCS7Padding(indexText, ParseInfo.AddressDic[tableType][0], ParseInfo.AddressDic[tableType][1], false);
        }
        catch (System.Exception ex)
        {
            return false;
        }
        TextReader reader = new StringReader(value);
        // Each entry holds the semicolon-split fields of one index row: field 0 is a table name
        // and field 1 is its expected hash.
        List<string[]> hashTable = new List<string[]>();

        string line = null;

        // 첫 라인은 항상 헤더라서 넘긴다.
        line = reader.ReadLine();

        while ((line = reader.ReadLine()) != null)
        {
            // Rows are split on semicolons with no quoting, so a field value cannot contain a
            // semicolon.
            string[] hashlineData = line.Split(';');
            hashTable.Add(hashlineData);
        }
        reader.Close();

        for (int i = 0; i < hashTable.Count; i++)
        {
            // The name must equal an eTable member's ToString() under a case-sensitive comparison.
            // The loop does not break, so if several names matched, the last member in enum order
            // would win.
            string[] lineData = hashTable[i];
            eTable type = eTable.Index;
            foreach (eTable enumType in Enum.GetValues(typeof(eTable)))
            {
                if (enumType == eTable.Index) continue;
                if (String.Compare(enumType.ToString(), lineData[0]) == 0)
                {
                    type = enumType;
                }
            }

            // Index is the "not found" marker because it is skipped during matching, so no data
            // row can ever resolve to it.
            if (type == eTable.Index)  // not found
                return false;

            string hashValue = lineData[1];
            string decryptedTable = string.Empty;
            try
            {
                // Each listed table is decrypted with its own pair of strings from
                // ParseInfo.AddressDic, looked up by table type.
                decryptedTable = SuperEasyEncryption.Encryption.Encrypt.DecryptAESPKCS7Padding(encryptedTables[type].text, ParseInfo.AddressDic[type][0], ParseInfo.AddressDic[type][1], false);
            }
            catch (System.Exception ex)
            {
                // 위변조의 흔적이 있으니 게임 불능상태로 만든다.
                return false;
            }

            // The decrypted text is checked against the hash from the index row. Only matching
            // tables are kept. A repeated table name in the index would make decryptedTables.Add
            // throw.
            if (SuperEasyEncryption.Encryption.Encrypt.VerifySHA1Hash(decryptedTable, hashValue))
            {
                decryptedTables.Add(type, decryptedTable);
            }
            else
            {
                return false;
            }

        }

        // Empties the dictionary GetAllTables returned once all tables are decrypted, so only
        // decrypted copies remain for the rest of the method.
        encryptedTables.Clear();
        // Walks every non-Index eTable member rather than the index rows. Every data table must
        // therefore have passed the checks above, or the decryptedTables lookup throws.
        foreach (eTable type in Enum.GetValues(typeof(eTable)))
        {
            if (type == eTable.Index)
                continue;
            TextReader table_reader = new StringReader(decryptedTables[type]);

            tables.Add(type, new List<string[]>());
            line = null;
            // The first line of each table is a header and is read and discarded, as with the
            // index. A table with only a header yields an empty row list.
            line = table_reader.ReadLine();

            while ((line = table_reader.ReadLine()) != null)
            {
                string[] tablelineData = line.Split(';');
                tables[type].Add(tablelineData);
            }

            table_reader.Close();

        }

        // load all decrypted tables
        foreach (eTable type in Enum.GetValues(typeof(eTable)))
        {
            if (type == eTable.Index)
                continue;

            // Each setter receives rows without the header. Members without a case here are
            // decrypted and split but not loaded. Setters run in enum declaration order; none of
            // them reads another table's dictionary.
            switch (type)
            {
                case eTable.Beast:
                    SetBeastTable(tables[type]);
                    break;
                case eTable.EquipItem:
                    SetEquipItemTable(tables[type]);
                    break;
                case eTable.Wreck:
                    SetWreckTable(tables[type]);
                    break;
                case eTable.Mutant:
                    SetMutantTable(tables[type]);
                    break;
                case eTable.BattleFactor:
                    SetBattleFactorTable(tables[type]);
                    break;
                case eTable.CriChanceGold:
                    SetCriChanceGoldTable(tables[type]);
                    break;
                case eTable.BattleFactorGem:
                    SetBattleFactorGemTable(tables[type]);
                    break;
                case eTable.CriChanceGem:
                    SetCriChanceGemTable(tables[type]);
                    break;
                case eTable.CreatorFactor:
                    SetCreatorTable(tables[type]);
                    break;
                case eTable.CreatorAuto:
                    SetCreatorAutoTable(tables[type]);
                    break;
                case eTable.LobbySpace:
                    SetLobbySpaceTable(tables[type]);
                    break;
                case eTable.CreatorUpgrade:
                    SetCreatorUpgradeTable(tables[type]);
                    break;
                case eTable.UpgradeChance:
                    SetUpgradeChanceTable(tables[type]);
                    break;
                case eTable.AccountLevel:
                    SetAccountTable(tables[type]);
                    break;
                case eTable.MeatGold:
                    SetMeatGoldTable(tables[type]);
                    break;
                case eTable.MeatEgg:
                    SetMeatEggTable(tables[type]);
                    break;
                case eTable.Shop:
                    SetShopTable(tables[type]);
                    break;
                case eTable.Quest:
                    SetQuestTable(tables[type]);
                    break;
                case eTable.Invention:
                    SetInventionTable(tables[type]);
                    break;
                case eTable.Localize:
                    SetLocalizeTable(tables[type]);
                    break;
            }

        }

        return true;
    }

    /// <summary>
    /// The column order is fixed: ID, role, grade, UnionableStage, MoveSpeed, BasePower,
    /// PowerPerLv, LvUpGoldSeedCost, base stamina, StaminaPerLv, BaseRecover, AfterAttack,
    /// CriChance, LootChance, UnionCost, FirstUnionReward, set reward, LvRewardSeed. The
    /// pre-increment index walks them in that order, so inserting a column shifts every later
    /// field. The method also tracks the smallest ID (defaultNewBeastID) and the largest ID
    /// (MaxBeastID).
    /// </summary>
    private void SetBeastTable(List<string[]> lineDatas)
    {
        defaultNewBeastID = int.MaxValue;
        MaxBeastID = 0;
        for (int i = 0; i < lineDatas.Count; i++)
        {
            BeastStatusDB item = new BeastStatusDB();
            string[] lineData = lineDatas[i];

            int number = 0;
            int ID = int.Parse(lineData[number]);
            item.SetRole(lineData[++number]);
            item.Grade = int.Parse(lineData[++number]);
            item.UnionableStage = int.Parse(lineData[++number]);
            item.MoveSpeed = float.Parse(lineData[++number]);
            item.BasePower = float.Parse(lineData[++number]);
            item.PowerPerLv = float.Parse(lineData[++number]);
            // NumberStyles.Any lets this column carry thousands separators or exponent notation,
            // which plain long.Parse would reject.
            item.LvUpGoldSeedCost = long.Parse(lineData[++number], System.Globalization.NumberStyles.Any);
            // This column is the level-1 maximum stamina, not attack power, despite the local
            // name. It seeds entries 0 and 1 of the stamina table.
            float power = float.Parse(lineData[++number]);
            float staminaPerLv = float.Parse(lineData[++number]);
            item.StaminaPerLv = staminaPerLv;
            item.MaxStaminaTable[0] = power;
            item.MaxStaminaTable[1] = power;
            // Stamina grows by StaminaPerLv per level until level 101, then by StaminaPerLv × 100
            // / (level − 1), so growth slows after that point. With base 500 and 10 per level,
            // level 101 reaches 500 + 100 × 10 = 1500, and level 201 adds only 10 × 100 / 200 = 5.
            for (int j = 2; j < BeastMaxLevel + 1; j++)
            {
                float extentDelta = (staminaPerLv / (j - 1)) * 100f;
                extentDelta = Mathf.Min(staminaPerLv, extentDelta);

                item.MaxStaminaTable[j] = item.MaxStaminaTable[j - 1] + extentDelta;
            }
            item.BaseRecover = float.Parse(lineData[++number]);
            item.AfterAttack = float.Parse(lineData[++number]);
            item.CriChance = float.Parse(lineData[++number]);
            item.LootChance = float.Parse(lineData[++number]);
            item.UnionCost = int.Parse(lineData[++number]);
            item.FirstUnionReward = int.Parse(lineData[++number]);
            BeastSetReward.Add(ID, int.Parse(lineData[++number]));
            item.LvRewardSeed = int.Parse(lineData[++number]);
            // The battle prefab is fetched from App.Instance.BeastElements while parsing, so that
            // object must already be set up before ParseTables runs.
            item.BattlePrefab = App.Instance.BeastElements.GetBattlePrefab(ID);

            BeastDic.Add(ID, item);
            if (ID < defaultNewBeastID)
            {
                defaultNewBeastID = ID;
            }
            // BeastMaxGrade comes from the row with the highest ID, not from the highest grade
            // value. GetBeastGradeColor divides by it, so colour scaling assumes the highest ID
            // also has the top grade.
            if (ID > MaxBeastID)
            {
                MaxBeastID = ID;
                BeastMaxGrade = item.Grade;
            }

            
        }
    }

    /// <summary>
    /// Rows are keyed by the base wreck ID. GetRelevantWreckStatus strips the last digit before
    /// looking up, so table IDs have to end in 0 to be found.
    /// </summary>
    private void SetWreckTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            BuildingStatusDB item = new BuildingStatusDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.HPSeed = float.Parse(lineData[1]);
            // GoldSeed is read as a double with NumberStyles.Any so large or exponent-formatted
            // values parse. It becomes both gold per damage and the multiplier for total wreck
            // gold.
            item.GoldSeed = double.Parse(lineData[2], System.Globalization.NumberStyles.Any);
            item.LibKillRate = float.Parse(lineData[3]);

            BuildingDic.Add(ID, item);
        }
    }

    private void SetMutantTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            MutantDB item = new MutantDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.Cost = int.Parse(lineData[1]);

            MutantChangeDic.Add(ID, item);
        }
    }

    /// <summary>
    /// Twenty-two columns: ID and role, then the drop data, then a base-and-per-level pair for each
    /// stat, ending with the sell meat base and per-level values. GetStatValue on the stored item
    /// later turns a level into a single stat value.
    /// </summary>
    private void SetEquipItemTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            EquipItemDB item = new EquipItemDB();
            string[] lineData = lineDatas[i];
            int number = 0;
            int ID = int.Parse(lineData[number]);
            item.SetRole(lineData[++number]);
            item.LootableStage = int.Parse(lineData[++number]);
            item.DropChance = float.Parse(lineData[++number]);
            item.Power = float.Parse(lineData[++number]);
            item.PowerPerLv = float.Parse(lineData[++number]);
            item.Def = float.Parse(lineData[++number]);
            item.DefPerLv = float.Parse(lineData[++number]);
            item.MoveSpeed = float.Parse(lineData[++number]);
            item.MoveSpeedPerLv = float.Parse(lineData[++number]);
            item.Recovery = float.Parse(lineData[++number]);
            item.RecoveryPerLv = float.Parse(lineData[++number]);
            item.LootChance = float.Parse(lineData[++number]);
            item.LootChancePerLv = float.Parse(lineData[++number]);
            item.LootRatio = float.Parse(lineData[++number]);
            item.LootRatioPerLv = float.Parse(lineData[++number]);
            item.CriChance = float.Parse(lineData[++number]);
            item.CriChancePerLv = float.Parse(lineData[++number]);
            item.CriRatio = float.Parse(lineData[++number]);
            item.CriRatioPerLv = float.Parse(lineData[++number]);
            item.SellMeatBasis = int.Parse(lineData[++number]);
            item.SellMeatPerLv = int.Parse(lineData[++number]);

            EquipItemDic.Add(ID, item);
        }
    }

    private void SetBattleFactorTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            BattleFactorDB item = new BattleFactorDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.AddPower = float.Parse(lineData[1]);
            item.AddCriticalRatio = float.Parse(lineData[2]);
            item.AddGoldLootRatio = float.Parse(lineData[3]);
            item.AddSupportPowerA = float.Parse(lineData[4]);
            item.AddSupportPowerB = float.Parse(lineData[5]);
            item.AddSupportPowerC = float.Parse(lineData[6]);
            // The cost is parsed as a double to allow exponent notation, then rounded with
            // Math.Round's default midpoint rule, which rounds halves to the even neighbour (2.5
            // becomes 2).
            double raw_cost = double.Parse(lineData[7], System.Globalization.NumberStyles.Any);
            item.Cost = Math.Round(raw_cost);

            BattleFactorDic.Add(ID, item);
        }
    }

    private void SetCriChanceGoldTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            CriChanceDB item = new CriChanceDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.AddChance = float.Parse(lineData[1]);
            double raw_cost = double.Parse(lineData[2], System.Globalization.NumberStyles.Any);
            item.Cost = Math.Round(raw_cost);

            CriChanceGoldDic.Add(ID, item);
        }
    }

    private void SetBattleFactorGemTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            BattleFactorDB item = new BattleFactorDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.AddPower = float.Parse(lineData[1]);
            item.AddCriticalRatio = float.Parse(lineData[2]);
            item.AddGoldLootRatio = float.Parse(lineData[3]);
            item.AddBattleRecovery = float.Parse(lineData[4]);
            item.AddLobbyRecovery = float.Parse(lineData[5]);
            // The candy factor table keeps its cost as a plain int, unlike the gold factor table's
            // rounded double.
            item.Cost = int.Parse(lineData[6]);

            BattleFactorGemDic.Add(ID, item);
        }
    }

    private void SetCriChanceGemTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            CriChanceDB item = new CriChanceDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.AddChance = float.Parse(lineData[1]);
            // Parsed as a long with default number styles, so this column must be a plain integer
            // without separators or exponents.
            item.Cost = long.Parse(lineData[2]);
            CriChanceGemDic.Add(ID, item);
        }
    }

    private void SetCreatorTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            CreatorTableDB item = new CreatorTableDB();
            string[] lineData = lineDatas[i];

            // Convert.ToInt32 accepts the same plain integer text as int.Parse here. ReduceTime is
            // a percentage, which ReloadStatusValues turns into a time multiplier.
            int ID = Convert.ToInt32(lineData[0]);
            item.StackCount = Convert.ToInt32(lineData[1]);
            item.StackCountCost = Convert.ToInt32(lineData[2]);
            item.ReduceTime = float.Parse(lineData[3]);
            item.ReduceTimeCost = Convert.ToInt32(lineData[4]);

            CreatorDic.Add(ID, item);
        }
    }

    private void SetCreatorAutoTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            CreatorAutoDB item = new CreatorAutoDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.AutoUnionTime = float.Parse(lineData[1]);
            item.AutoCreateTime = float.Parse(lineData[2]);
            item.Cost = int.Parse(lineData[3]);

            CreatorAutoDic.Add(ID, item);
        }
    }

    private void SetLobbySpaceTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            LobbySpaceDB item = new LobbySpaceDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.MaxCount = int.Parse(lineData[1]);
            item.Cost = int.Parse(lineData[2]);

            LobbySpaceDic.Add(ID, item);
        }
    }

    private void SetCreatorUpgradeTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            CreatorUpgradeDB item = new CreatorUpgradeDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            // BeastID is a step count rather than a full ID: NewbieID multiplies it by 10 and adds
            // it to the default beast ID.
            item.BeastID = int.Parse(lineData[1]);
            item.Chance = float.Parse(lineData[2]);
            item.Cost = int.Parse(lineData[3]);

            CreatorUpgradeDic.Add(ID, item);
        }
    }

    private void SetUpgradeChanceTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            UpgradeChanceDB item = new UpgradeChanceDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.UpgradeChance = float.Parse(lineData[1]);
            item.Cost = int.Parse(lineData[2]);

            UpgradeChanceDic.Add(ID, item);
        }
    }

    private void SetAccountTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            AccountDB item = new AccountDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.EXP = double.Parse(lineData[1]);
            item.CandyReward = int.Parse(lineData[2]);
            item.MeatReward = int.Parse(lineData[3]);

            AccountDic.Add(ID, item);
        }
    }

    private void SetMeatGoldTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            MeatGoldDB item = new MeatGoldDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.MeatAmount = int.Parse(lineData[1]);
            double raw_cost = double.Parse(lineData[2], System.Globalization.NumberStyles.Any);
            // The price is rounded the same way as the battle factor costs. GetShopMeatGoldCost
            // looks up rows by purchase count.
            item.Cost = Math.Round(raw_cost);

            MeatGoldDic.Add(ID, item);
        }
    }

    private void SetMeatEggTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            MeatEggDB item = new MeatEggDB();
            string[] lineData = lineDatas[i];

            int ID = int.Parse(lineData[0]);
            item.MeatAmount = long.Parse(lineData[1], System.Globalization.NumberStyles.Any);
            item.Cost = int.Parse(lineData[2]);

            MeatEggDic.Add(ID, item);
        }
    }

    /// <summary>
    /// Column 0 is kept as a string key. Columns 1 to 7 hold type, text ID, candy, gold (rounded),
    /// meat, time and bonus.
    /// </summary>
    private void SetShopTable(List<string[]> lineDatas)
    {
        for (int i = 0; i < lineDatas.Count; i++)
        {
            ShopDB item = new ShopDB();
            string[] lineData = lineDatas[i];
            string logicalIDStr = lineData[0];

            item.Type = (eShopGoods)int.Parse(lineData[1]);
            item.GoodsStringID = int.Parse(lineData[2]);
            item.CandyCount = int.Parse(lineData[3]);

            double raw = double.Parse(lineData[4], System.Globalization.NumberStyles.Any);
            item.GoldCount = Math.Round(raw);

            item.MeatCount = int.Parse(lineData[5]);
            item.Time = int.Parse(lineData[6]);
            item.BonusCount = int.Parse(lineData[7]);
            // Any price text containing a dot is stored as 0 instead of being parsed. For example,
            // "4.99" gives 0, while "1200" gives 1200.
            if (lineData[8].Contains("."))
            {
                item.Price = 0;
            }
            else
            {
                item.Price = Int32.Parse(lineData[8]);
            }

            ShopDic.Add(logicalIDStr, item);

        }
    }

    private void SetQuestTable(List<string[]> lineDatas)
    {
        // Every quest type gets an empty QuestDB first, so QuestDic has a key for every member
        // even if the table has no column pair for it.
        foreach (eQuest i in Enum.GetValues(typeof(eQuest)))
        {
            QuestDic.Add(i, new QuestDB());
        }

        for (int i = 0; i < lineDatas.Count; i++)
        {
            string[] lineData = lineDatas[i];

            // Column 0 is the quest level, and twelve pairs of columns follow in the fixed quest
            // order below. C# evaluates arguments left to right, so each line consumes the next
            // two columns: (1,2) for NewBeast, (3,4) for AccountLevel, and so on up to (23,24) for
            // BeastSpace.
            int key_lv = int.Parse(lineData[0]);
            int counter = 0;

            QuestDic[eQuest.NewBeast].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.AccountLevel].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.Stage].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.NewMutant].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.UseSupport].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.CreateBeast].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.UnionBeast].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.EquipFind].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.EquipCook].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.InventProgress].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.SumBeastLevel].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
            QuestDic[eQuest.BeastSpace].Value.Add(key_lv, new QuestValueDB(lineData[++counter], lineData[++counter]));
        }
    }

    private void SetInventionTable(List<string[]> lineDatas)
    {
        // Every eInvent member is seeded with null so it exists as a key. Only the members whose
        // numeric values match the twenty computed below get real data.
        foreach (eInvent i in Enum.GetValues(typeof(eInvent)))
        {
            InventionDic.Add(i, null);
        }

        // Each of columns 1 to 20 becomes its own invention, stored under the eInvent value i ×
        // 100 + 50500000: column 1 lands on 50500100 and column 20 on 50502000. The level in
        // column 0 keys each factor, so all twenty inventions share one set of levels.
        for (int i = 1; i < 21; i++)
        {
            InventionDB item = new InventionDB();
            int enumInvent = (i * 100) + 50500000;
            for (int j = 0; j < lineDatas.Count; j++)
            {
                InventionLvDB valueItem = new InventionLvDB();
                string[] lineData = lineDatas[j];
                int key_lv = int.Parse(lineData[0]);

                valueItem.Factor = float.Parse(lineData[i]);

                item.Value.Add(key_lv, valueItem);
            }
            // Treats one row as level 0, so each invention adds its row count minus one. With 11
            // rows per column, twenty inventions add 200 in total. The sum accumulates rather than
            // being reset, so it only reflects a single call.
            InventAllMaxLevel += item.Value.Count - 1;
            InventionDic[(eInvent)enumInvent] = item;
        }
    }

    private void SetLocalizeTable(List<string[]> lineDatas)
    {
        // The table stores line breaks as backslashes. Every backslash in a cell becomes a
        // newline, so a literal backslash cannot survive in localized text.
        Func<string, string> int_StrCut = (oriWord) =>
        {
            // 줄바꿈 문자가 있으면 치환해준다.
            oriWord = oriWord.Replace('\\', '\n');
            return oriWord;
        };

        for (int i = 0; i < lineDatas.Count; i++)
        {
            LocalizeDB item = new LocalizeDB();
            string[] lineData = lineDatas[i];
            int IsbnCode = int.Parse(lineData[0]);

            // Columns 1 to 10 map to ten languages in the fixed order below. A row with fewer than
            // eleven fields throws IndexOutOfRangeException.
            item.Word.Add(eLang.KR, int_StrCut(lineData[1]));
            item.Word.Add(eLang.EN, int_StrCut(lineData[2]));
            item.Word.Add(eLang.ZhHant, int_StrCut(lineData[3]));
            item.Word.Add(eLang.ZhHans, int_StrCut(lineData[4]));
            item.Word.Add(eLang.JP, int_StrCut(lineData[5]));
            item.Word.Add(eLang.DE, int_StrCut(lineData[6]));
            item.Word.Add(eLang.FR, int_StrCut(lineData[7]));
            item.Word.Add(eLang.ES, int_StrCut(lineData[8]));
            item.Word.Add(eLang.PT, int_StrCut(lineData[9]));
            item.Word.Add(eLang.RU, int_StrCut(lineData[10]));

            LocalizeDic.Add(IsbnCode, item);
        }
    }

    /// <summary>
    /// Set by SetBeastTable to the largest beast ID it has read.
    /// </summary>
    public int MaxBeastID;

    /// <summary>
    /// Passes no owner, which works here because the beast projectile types returned by
    /// GetProjectileTypeByBeastID set no damage and never touch the owner.
    /// </summary>
    public ProjectileAttr GetProjectileAttrByBeastID(int beastID)
    {
        eProjectileType projectileType = GetProjectileTypeByBeastID(beastID);
        return GetProjectileAttr(projectileType);
    }

    public eProjectileType GetProjectileTypeByBeastID(int beastID)
    {
        // Looks the beast up through GameHost.GameDB rather than this instance, so it reads
        // whichever GameData the host holds. An unknown ID throws.
        BeastStatusDB beastStatusDB = GameHost.GameDB.BeastDic[beastID];
        eProjectileType eType = eProjectileType.Beast_TankerAndClose;
        switch (beastStatusDB.Role)
        {
            case eBeastRole.Tank:
            case eBeastRole.Close:
                eType = eProjectileType.Beast_TankerAndClose;
                break;
            case eBeastRole.Fly:
                eType = eProjectileType.Beast_Fly;
                break;
            case eBeastRole.Long:
                eType = eProjectileType.Beast_Long;
                break;
        }

        // The ID check runs after the role switch, so the four listed IDs get the special
        // projectile whatever their role. Any role outside the switch keeps the tank-and-close
        // default.
        bool isGodSeriest = isTankerOrCleseTypeByGodSeries(beastID);
        if (isGodSeriest)
        {
            eType = eProjectileType.Beast_TankerAndClose_GodSeries;
        }

        return eType;
    }

    /// <summary>
    /// Builds a fresh attribute set for each call. For every skill type, AffectAmount comes from
    /// GetBeastSkillDamageAmount, which reads projectileOwner.Skill and GetAttackPower, so those
    /// types need a non-null owner. Types with no case return a blank attribute that only carries
    /// the owner. Multi-hit skills split their damage by AffectCount so that the total over all
    /// hits stays at Constant × power.
    /// </summary>
    public ProjectileAttr GetProjectileAttr(eProjectileType type, Beast projectileOwner = null)
    {
        ProjectileAttr attr = new ProjectileAttr();

        if (projectileOwner != null)
        {
            attr.Owner = projectileOwner.gameObject;
        }

        switch (type)
        {
            case eProjectileType.Beast_TankerAndClose:
                {
                    attr.FireDir = Vector3.right;
                    attr.Force = 35f;
                    attr.LimitMagnitude = 1f;
                    attr.AffectRange = 30f;
                    attr.MoveDist = 8f;
                }
                break;
            case eProjectileType.Beast_Long:
                {
                    attr.FireDir = Vector3.right;
                    attr.Force = 30f;
                    attr.LimitMagnitude = 1f;
                    attr.AffectRange = 10f;
                }
                break;
            case eProjectileType.Beast_Fly:
                {
                    attr.FireDir = Vector3.right;
                    attr.Force = 26f;
                    attr.LimitMagnitude = 1f;
                    attr.AffectRange = 4f;
                }
                break;
            case eProjectileType.Beast_TankerAndClose_GodSeries:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 25f;
                    attr.MoveDist = 8f;
                    attr.AffectRange = 30f;
                    attr.AffectCount = 3;
                    attr.AffectPeriod = 0.20f;
                }
                break;
            case eProjectileType.Beast_MechaKaijuBreath:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 25f;
                    attr.MoveDist = 8f;
                    attr.AffectRange = 30f;
                    attr.AffectCount = 5;
                    attr.AffectPeriod = 0.15f;
                }
                break;
            case eProjectileType.SupportFire_DropFire:
                {
                    attr.FireDir = new Vector2(1f, -1f);
                    attr.Force = 11f;
                    attr.LimitMagnitude = 5.0f;
                    // The drop-fire amount is the AddSupportPowerA status as it stands when the
                    // attribute is built. It is not scaled by the owner.
                    attr.AffectAmount = GameHost.GameDB.GetSupportFireDropFireDamageAmount();

                    attr.AffectRange = 35f;
                }
                break;
            case eProjectileType.SupportFire_Healer:
                {
                    attr.Force = 38f;
                    attr.AffectRange = 8f;
                    attr.AffectAmount = GameHost.GameDB.GetSupportFireHealAmount();
                }
                break;
            case eProjectileType.SupportFire_Attacker:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 20;
                    attr.AffectRange = 2f;
                    attr.LimitMagnitude = 1f;
                    attr.AffectAmount = GameHost.GameDB.GetSupportFireAttackerDamageAmount();

                }
                break;
            case eProjectileType.SupplyBox_Meteor:
                {
                    attr.AffectCount = 6;
                    attr.AffectPeriod = 0.4f;
                    attr.AffectRange = 15f;
                    // The meteor reads the leftmost live wreck at creation time. If no wreck is
                    // alive, the amount is 0.
                    attr.AffectAmount = GameHost.GameDB.GetSupplyBoxMeteoDamageAmount(attr.AffectCount);
                }
                break;
            case eProjectileType.Skill_SonicBoom:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 25f;
                    attr.AffectRange = 5f;
                    attr.AffectCount = 6;
                    attr.AffectPeriod = 0.35f;
                    // SonicBoom splits its damage over 6 hits 0.35 seconds apart. Constant 2 at
                    // power 300 deals 100 per hit, 600 in total.
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;
            case eProjectileType.Skill_ThunderDrop:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 15f;
                    attr.AffectRange = 5f;
                    attr.AffectPeriod = 0.5f;
                    attr.AffectCount = 4;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;
            case eProjectileType.Skill_Cyclone:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 10f;
                    attr.AffectRange = 5f;
                    attr.AffectPeriod = 0.6f;
                    // Cyclone spreads its damage over 11 hits, so each hit deals 1/11 of Constant
                    // × power.
                    attr.AffectCount = 11;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);

                }
                break;
            case eProjectileType.Skill_CarpetBoming:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 6f;
                    attr.AffectRange = 8f;
                    attr.AffectCount = 4;
                    attr.AffectPeriod = 0.3f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);

                }
                break;
            case eProjectileType.Skill_ElectricWave:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 20f;
                    attr.AffectRange = 25f;
                    attr.AffectPeriod = 0.2f;
                    attr.AffectCount = 10;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);

                }
                break;
            case eProjectileType.Skill_ThrowRock:
                {
                    attr.FireDir = new Vector2(1f, 0.2f);
                    attr.Force = 18f;
                    attr.AffectRange = 6f;
                    attr.MoveDist = 15f;
                    // Single-hit skills call without a count, which defaults to 1, so the full
                    // Constant × power lands in one hit.
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);

                }
                break;
            case eProjectileType.Skill_ThrowBolt:
                {
                    attr.FireDir = new Vector2(1f, 0.2f);
                    attr.Force = 23f;
                    attr.AffectRange = 6f;
                    attr.MoveDist = 15f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);
                }
                break;
            case eProjectileType.Skill_PowerWave:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 17.5f;
                    attr.AffectRange = 5f;
                    attr.MoveDist = 30f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);

                }
                break;
            case eProjectileType.Skill_StrongFist:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 10f;
                    attr.AffectRange = 10f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);

                }
                break;
            case eProjectileType.Skill_BoneRain:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 15f;
                    attr.AffectRange = 5f;
                    attr.AffectPeriod = 0.4f;
                    attr.AffectCount = 4;
                    // AffectDelay is set only on the rain, laser and sword-flapping skills, so for
                    // those types the first hit comes after a pause.
                    attr.AffectDelay = 0.8f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;
            case eProjectileType.Skill_FireMissile:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 15f;
                    attr.AffectRange = 5f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);

                }
                break;
            case eProjectileType.Skill_LaserBeam:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 20f;
                    attr.AffectRange = 35f;
                    attr.AffectPeriod = 0.2f;
                    attr.AffectCount = 10;
                    attr.AffectDelay = 1.5f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);

                }
                break;
            case eProjectileType.Skill_PrickleRise:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 25f;
                    attr.AffectRange = 5f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);

                }
                break;
            case eProjectileType.Skill_PrickleDrop:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 6f;
                    attr.AffectRange = 12f;
                    attr.AffectCount = 4;
                    attr.AffectPeriod = 0.1f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);

                }
                break;
            case eProjectileType.Skill_BatCyclone:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 10f;
                    attr.AffectRange = 5f;
                    attr.AffectPeriod = 0.6f;
                    attr.AffectCount = 11;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);

                }
                break;
            case eProjectileType.Skill_TurtlePrickle:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 15f;
                    attr.AffectRange = 5f;
                    attr.AffectPeriod = 0.5f;
                    attr.AffectCount = 4;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);

                }
                break;
            case eProjectileType.Skill_BuckshotMissile:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 15f;
                    attr.AffectRange = 20f;
                    attr.AffectCount = 1;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);
                }
                break;
            case eProjectileType.Skill_BeamRain:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 15f;
                    attr.AffectRange = 5f;
                    attr.AffectPeriod = 0.4f;
                    attr.AffectCount = 4;
                    attr.AffectDelay = 0.8f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;
            case eProjectileType.Skill_GatlingGun:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 15f;
                    attr.AffectRange = 5f;
                    attr.AffectPeriod = 0.2f;
                    attr.AffectCount = 5;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;
            case eProjectileType.Skill_SlashNo:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 25f;
                    attr.AffectRange = 5f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);
                }
                break;
            case eProjectileType.Skill_SlashMu:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 20f;
                    attr.AffectRange = 25f;
                    attr.AffectPeriod = 0.4f;
                    attr.AffectCount = 10;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;
            // The No and Mu variants of ThunderRadiation share one attribute set, and so do the
            // two SwordFlapping variants. Their damage differs only through the Constant of each
            // beast's skill entry.
            case eProjectileType.Skill_ThunderRadiationNo:
            case eProjectileType.Skill_ThunderRadiationMu:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 20f;
                    attr.AffectRange = 30f;
                    attr.AffectPeriod = 0.3f;
                    attr.AffectCount = 6;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;
            case eProjectileType.Skill_SwordFlappingNo:
            case eProjectileType.Skill_SwordFlappingMu:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 20f;
                    attr.AffectRange = 30f;
                    attr.AffectDelay = 0.2f;
                    attr.AffectPeriod = 0.15f;
                    attr.AffectCount = 8;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner, attr.AffectCount);
                }
                break;

            case eProjectileType.Skill_EnergyWave:
                {
                    attr.FireDir = Vector2.right;
                    attr.Force = 60f;
                    attr.AffectRange = 35f;
                    attr.MoveDist = 50f;
                    attr.AffectAmount = GameHost.GameDB.GetBeastSkillDamageAmount(type, projectileOwner);
                }
                break;

            // Troop and boss projectiles get range and force but no AffectAmount, so their damage
            // has to come from the code that fires them.
            case eProjectileType.Troop_Missile:
                {
                    attr.AffectRange = 5f;
                    attr.AffectCount = 1;
                }
                break;

            case eProjectileType.BossGeneral_Missile:
                {
                    attr.Force = 20f;
                    attr.AffectRange = 8f;
                }
                break;
            case eProjectileType.BossGeneral_Missile_Back: // parkingtower)_rocket 투사체에 적용한다.
                {
                    attr.Force = 20f;
                    attr.AffectRange = 8f;
                }
                break;
        }
        return attr;
    }


    /// <summary>
    /// True only for the four IDs 1000310, 1000311, 1000320 and 1000321. GetProjectileTypeByBeastID
    /// uses this to swap their basic projectile.
    /// </summary>
    public bool isTankerOrCleseTypeByGodSeries(int nBeastID)
    {
        bool isGoldWizardT = nBeastID == 1000310 || nBeastID == 1000311;
        bool isAliBaldiT = nBeastID == 1000320 || nBeastID == 1000321;

        return isGoldWizardT || isAliBaldiT;
    }

    // Skill Data
    public BeastSkillAttr GetSkillAttrByBeastID(int beastID)
    {
        // Only the beast IDs present in SkillDic have a skill; any other ID throws
        // KeyNotFoundException. The remaining skill fields come from SetRemainAttr, which runs
        // after the three table values are copied.
        BeastSkillAttr attr = new BeastSkillAttr();
        SkillDB item = SkillDic[beastID];

        attr.SkillType = item.Type;
        attr.ActChance = item.Chance;
        attr.Constant = item.Value;

        attr.SetRemainAttr(beastID);

        return attr;
    }
    #region SupplyBox관련 변수 
    /// <summary>
    /// Called once per stage while the speed-up is active. If the count starts at 5, the fifth call
    /// brings it to 0 and turns the buff off. A count already at 0 or below also ends the buff on
    /// the next call.
    /// </summary>
    public void UpdateSupplyBoxSpeedUpRemainStageCount()
    {
        if (!IsActiveSupplyBoxSpeedUp)
            return;

        RemainActiveSupplyBoxSpeedUpConut -= 1;
        if (RemainActiveSupplyBoxSpeedUpConut <= 0)
        {
            RemainActiveSupplyBoxSpeedUpConut = 0;
            IsActiveSupplyBoxSpeedUp = false;
        }
    }

    /// <summary>
    /// Builds the ID of the next created beast and rolls the mutant chance on each read, so two
    /// reads can differ. With an active creator upgrade at a level whose BeastID is 2, default
    /// 1000010 becomes 1000030. A successful mutant roll then adds 1, giving 1000031.
    /// </summary>
    public int NewbieID
    {
        get
        {

            int currentLevel = UserProperty.LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value;
            int retrunValue = defaultNewBeastID;

            if (currentLevel > 0)
            {
                if (UserProperty.ActiveCreatorUpgrade)
                {
                    int basic_random = CreatorUpgradeDic[currentLevel].BeastID;
                    retrunValue = defaultNewBeastID + (basic_random * 10);
                }
            }

            // The chance is taken for the chosen base ID, so it depends on that beast's own level.
            float mChance = GetMutantChance(retrunValue);
            if (UnityEngine.Random.value < mChance)
            {
                retrunValue = retrunValue + 1;
            }

            return retrunValue;
        }
    }
    public int DefaultNewBeastID
    {
        get { return defaultNewBeastID; }
    }

    /// <summary>
    /// True while the number of lobby babies is below the rounded Space status. For example, 9
    /// babies with space 10 leaves room, while 10 does not.
    /// </summary>
    public bool HasEmptyRoomLobby
    {
        get
        {
            int num = GameHost.LobbyRuler.Babies.Count;

            if (num < LobbySpace)
            {
                return true;
            }

            return false;
        }
    }

    public int LobbySpace
    {
        // Rounds the float status back to an int. Before ReloadStatusValues has run, the value is
        // still the seeded 0.
        get { return Mathf.RoundToInt(LobbyStatusDic[eLobbyStatus.Space]); }
    }

    public int CreatorMaxStack
    {
        get { return Mathf.RoundToInt(LobbyStatusDic[eLobbyStatus.CreatorMaxCount]); }
    }

    public float CreatorTime
    {
        // BaseNewbieProductTime scaled by the CreatorTime multiplier. At level 0 the multiplier is
        // 1, so the full 10 applies.
        get { return BaseNewbieProductTime * LobbyStatusDic[eLobbyStatus.CreatorTime]; }
    }

    public float UpgradeChance
    {
        get { return LobbyStatusDic[eLobbyStatus.UnionUpgradeChance]; }
    }


    /// <summary>
    /// The supply box speed-up flag and its remaining stage count.
    /// UpdateSupplyBoxSpeedUpRemainStageCount counts down, and SetGameSpeedBuff adds 3 to the speed
    /// ratio while the flag is set.
    /// </summary>
    public bool IsActiveSupplyBoxSpeedUp { get; set; }
    public int RemainActiveSupplyBoxSpeedUpConut { get; set; }

    public bool IsOpenedSupplyBoxAdsPopup { get; set; }

    public float SupplyBoxShowChance
    {
        // Reads the BonusBoxPercent status, which ReloadStatusValues derives from the one-third
        // base and the supply box invention.
        get { return BattleStatusDic[eBattleStatus.BonusBoxPercent]; }
    }

    /// <summary>
    /// Each count adds another random 9 to 19 candy in GetSupplyBoxADCandy, capped at 200 in total.
    /// </summary>
    public int SupplyBoxADCancelCount;
    #endregion
    #region Invent 수치체크
    // 모든 인벤션 최대 레벨의 총합.
    public int InventAllMaxLevel { get; set; }
    #endregion
    #region Equip 수치체크
    /// <summary>
    /// The base cook minutes are reduced by the invention fraction. For example, 60 minutes with a
    /// 0.25 factor gives 45 minutes.
    /// </summary>
    public TimeSpan CookTime
    {
        get
        {
            float cookTimeMin = GameHost.LobbyRuler.EquipMaster.GetBaseCookTimeMin();
            float inventValue = GetInventionValue(eInvent.ReduceCookTIme);
            float value = cookTimeMin * (1f - inventValue);

            return TimeSpan.FromMinutes(value);
        }

    }
    #endregion

    #region Beast 수치체크
    /// <summary>
    /// Set by SetBeastTable from the highest-ID row and used as the denominator in
    /// GetBeastGradeColor.
    /// </summary>
    public int BeastMaxGrade { get; private set; }
    /// <summary>
    /// Maps grade / BeastMaxGrade onto the lobby gradient's 0 to 1 range. Grade 5 of 10 samples the
    /// gradient's midpoint.
    /// </summary>
    public Color GetBeastGradeColor(int ID)
    {
        int beastGrade = BeastDic[ID].Grade;
        float convertValue = (float)beastGrade / (float)BeastMaxGrade;

        return GameHost.Bind.Lobby.BeastGradeColors.Evaluate(convertValue);
    }
    #endregion

    /// <summary>
    /// Levels of 0 or below give 0 without touching the table. Higher levels need a matching row in
    /// that invention's level dictionary.
    /// </summary>
    public float GetInventionValue(eInvent type)
    {
        int lv = UserProperty.InventLevel[type].Level;
        return lv <= 0 ? 0.0f : InventionDic[type].Value[lv].Factor;
    }

    /// <summary>
    /// Returns the localize ID of each lobby function's name. Members without a case get 0.
    /// CreatorUpgrade has a name ID here but no entry in the description, value, unit or next-level
    /// lookups below.
    /// </summary>
    public static int GetStringIDLobbyFuncItemName(eLobbyStatus type)
    {
        switch (type)
        {
            case eLobbyStatus.Space: return 50300010;
            case eLobbyStatus.CreatorTime: return 50300020;
            case eLobbyStatus.CreatorMaxCount: return 50300030;
            case eLobbyStatus.AutoCreate: return 50300040;
            case eLobbyStatus.AutoUnion: return 50300050;
            case eLobbyStatus.UnionUpgradeChance: return 50300060;
            case eLobbyStatus.CreatorUpgrade: return 50300080;
        }
        return 0;
    }

    public static int GetStringIDLobbyFuncDescript(eLobbyStatus type)
    {
        switch (type)
        {
            case eLobbyStatus.Space: return 50300013;
            case eLobbyStatus.CreatorTime: return 50300023;
            case eLobbyStatus.CreatorMaxCount: return 50300033;
            case eLobbyStatus.AutoCreate: return 50300043;
            case eLobbyStatus.AutoUnion: return 50300053;
            case eLobbyStatus.UnionUpgradeChance: return 50300063;
        }
        return 0;
    }

    public static int GetStringIDLobbyFuncValueName(eLobbyStatus type)
    {
        switch (type)
        {
            case eLobbyStatus.Space: return 50300011;
            case eLobbyStatus.CreatorTime: return 50300021;
            case eLobbyStatus.CreatorMaxCount: return 50300031;
            case eLobbyStatus.AutoCreate: return 50300041;
            case eLobbyStatus.AutoUnion: return 50300051;
            case eLobbyStatus.UnionUpgradeChance: return 50300061;
        }
        return 0;
    }

    public static int GetStringIDLobbyFuncValueUnit(eLobbyStatus type)
    {
        switch (type)
        {
            case eLobbyStatus.Space: return 50300012;
            case eLobbyStatus.CreatorTime: return 50300022;
            case eLobbyStatus.CreatorMaxCount: return 50300032;
            case eLobbyStatus.AutoCreate: return 50300042;
            case eLobbyStatus.AutoUnion: return 50300052;
            case eLobbyStatus.UnionUpgradeChance: return 50300062;
        }
        return 0;
    }

    public static int GetStringIDLobbyFuncNext(eLobbyStatus type)
    {
        switch (type)
        {
            case eLobbyStatus.Space: return 50300014;
            case eLobbyStatus.CreatorTime: return 50300024;
            case eLobbyStatus.CreatorMaxCount: return 50300034;
            case eLobbyStatus.AutoCreate: return 50300044;
            case eLobbyStatus.AutoUnion: return 50300054;
            case eLobbyStatus.UnionUpgradeChance: return 50300064;
        }
        return 0;
    }

    /// <summary>
    /// Gold and candy items of the same kind share description, value-name and next IDs in the
    /// lookups below, so they show the same text. Only the two recovery items have IDs of their
    /// own.
    /// </summary>
    public static int GetStringIDBattleFuncItemName(eBattleItem type)
    {
        switch (type)
        {
            case eBattleItem.GoldPower: return 50400010;
            case eBattleItem.GoldCriChance: return 50400030;
            case eBattleItem.GoldCriRatio: return 50400040;
            case eBattleItem.GoldLootRatio: return 50400050;
            case eBattleItem.GoldSupportPowerA: return 50400060;
            case eBattleItem.GoldSupportPowerB: return 50400070;
            case eBattleItem.GoldSupportPowerC: return 50400080;
            case eBattleItem.CandyPower: return 50400110;
            case eBattleItem.CandyCriChance: return 50400130;
            case eBattleItem.CandyCriRatio: return 50400140;
            case eBattleItem.CandyLootRatio: return 50400150;
            case eBattleItem.CandyRecoveryBattle: return 50400160;
            case eBattleItem.CandyRecoveryLobby: return 50400170;
        }
        return 0;
    }

    public static int GetStringIDBattleFuncDescript(eBattleItem type)
    {
        switch (type)
        {
            case eBattleItem.GoldPower: return 50400013;
            case eBattleItem.GoldCriChance: return 50400033;
            case eBattleItem.GoldCriRatio: return 50400043;
            case eBattleItem.GoldLootRatio: return 50400053;
            case eBattleItem.GoldSupportPowerA: return 50400063;
            case eBattleItem.GoldSupportPowerB: return 50400073;
            case eBattleItem.GoldSupportPowerC: return 50400083;
            case eBattleItem.CandyPower: return 50400013;
            case eBattleItem.CandyCriChance: return 50400033;
            case eBattleItem.CandyCriRatio: return 50400043;
            case eBattleItem.CandyLootRatio: return 50400053;
            case eBattleItem.CandyRecoveryBattle: return 50400163;
            case eBattleItem.CandyRecoveryLobby: return 50400173;
        }
        return 0;
    }

    public static int GetStringIDBattleFuncValueName(eBattleItem type)
    {
        switch (type)
        {
            case eBattleItem.GoldPower: return 50400011;
            case eBattleItem.GoldCriChance: return 50400031;
            case eBattleItem.GoldCriRatio: return 50400041;
            case eBattleItem.GoldLootRatio: return 50400051;
            case eBattleItem.GoldSupportPowerA: return 50400061;
            case eBattleItem.GoldSupportPowerB: return 50400071;
            case eBattleItem.GoldSupportPowerC: return 50400081;
            case eBattleItem.CandyPower: return 50400011;
            case eBattleItem.CandyCriChance: return 50400031;
            case eBattleItem.CandyCriRatio: return 50400041;
            case eBattleItem.CandyLootRatio: return 50400051;
            case eBattleItem.CandyRecoveryBattle: return 50400161;
            case eBattleItem.CandyRecoveryLobby: return 50400161;
        }
        return 0;
    }

    /// <summary>
    /// Unlike the sibling lookups, this returns small codes rather than 5040xxxx IDs. It has a
    /// default branch, so every item gets a value.
    /// </summary>
    public static int GetStringIDBattleFuncValueUnit(eBattleItem type)
    {
        switch (type)
        {
            case eBattleItem.GoldSupportPowerA:
            case eBattleItem.GoldSupportPowerC: return 5;  // 스킬 데미지와 포병 특수AoE데미지는 %붙이지 않는다.
            default: return 2;
        }
    }

    public static int GetStringIDBattleFuncNext(eBattleItem type)
    {
        switch (type)
        {
            case eBattleItem.GoldPower: return 50400012;
            case eBattleItem.GoldCriChance: return 50400032;
            case eBattleItem.GoldCriRatio: return 50400042;
            case eBattleItem.GoldLootRatio: return 50400052;
            case eBattleItem.GoldSupportPowerA: return 50400062;
            case eBattleItem.GoldSupportPowerB: return 50400072;
            case eBattleItem.GoldSupportPowerC: return 50400082;
            case eBattleItem.CandyPower: return 50400012;
            case eBattleItem.CandyCriChance: return 50400032;
            case eBattleItem.CandyCriRatio: return 50400042;
            case eBattleItem.CandyLootRatio: return 50400052;
            case eBattleItem.CandyRecoveryBattle: return 50400162;
            case eBattleItem.CandyRecoveryLobby: return 50400162;
        }
        return 0;
    }

    /// <summary>
    /// Returns the cost stored on the row of the current level, which is what moving to the next
    /// level costs. AutoCreate and AutoUnion read the same CreatorAutoDic column, each at its own
    /// level. Types without a case return int.MaxValue.
    /// </summary>
    public long GetLobbyStatusLevelUpCost(eLobbyStatus type)
    {
        int lv = UserProperty.LobbyFuncLevel[type].Value;
        switch (type)
        {
            case eLobbyStatus.Space: return LobbySpaceDic[lv].Cost;
            case eLobbyStatus.CreatorTime: return CreatorDic[lv].ReduceTimeCost;
            case eLobbyStatus.CreatorMaxCount: return CreatorDic[lv].StackCountCost;
            case eLobbyStatus.AutoCreate:
            case eLobbyStatus.AutoUnion: return CreatorAutoDic[lv].Cost;
            case eLobbyStatus.UnionUpgradeChance: return UpgradeChanceDic[lv].Cost;
            case eLobbyStatus.CreatorUpgrade: return CreatorUpgradeDic[lv].Cost;
        }
        return int.MaxValue;
    }

    /// <summary>
    /// Returns the table value at the given level rather than the player's level. Unknown types
    /// return double.MinValue.
    /// </summary>
    public double GetLobbyStatusRawValue(eLobbyStatus type, int lv)
    {
        switch (type)
        {
            case eLobbyStatus.Space: return LobbySpaceDic[lv].MaxCount;
            case eLobbyStatus.CreatorTime: return CreatorDic[lv].ReduceTime;
            case eLobbyStatus.CreatorMaxCount: return CreatorDic[lv].StackCount;
            case eLobbyStatus.AutoCreate: return CreatorAutoDic[lv].AutoCreateTime;
            case eLobbyStatus.AutoUnion: return CreatorAutoDic[lv].AutoUnionTime;
            case eLobbyStatus.UnionUpgradeChance: return UpgradeChanceDic[lv].UpgradeChance;
            case eLobbyStatus.CreatorUpgrade: return CreatorUpgradeDic[lv].Chance;
        }
        return double.MinValue;
    }

    /// <summary>
    /// A function counts as maxed when its table has no row for the next level. OverClock is never
    /// maxed. Any other member without a case counts as maxed.
    /// </summary>
    public bool IsLobbyStatusMaxLevel(eLobbyStatus type)
    {
        int lv = UserProperty.LobbyFuncLevel[type].Value;
        switch (type)
        {
            case eLobbyStatus.Space: return !LobbySpaceDic.ContainsKey(lv + 1);
            case eLobbyStatus.CreatorTime: return !CreatorDic.ContainsKey(lv + 1);
            case eLobbyStatus.CreatorMaxCount: return !CreatorDic.ContainsKey(lv + 1);
            case eLobbyStatus.AutoCreate: return !CreatorAutoDic.ContainsKey(lv + 1);
            case eLobbyStatus.AutoUnion: return !CreatorAutoDic.ContainsKey(lv + 1);
            case eLobbyStatus.UnionUpgradeChance: return !UpgradeChanceDic.ContainsKey(lv + 1);
            case eLobbyStatus.CreatorUpgrade: return !CreatorUpgradeDic.ContainsKey(lv + 1);
            case eLobbyStatus.OverClock: return false;
        }
        return true;
    }

    /// <summary>
    /// Works like the lobby check: maxed means the invention's level table has no row for level +
    /// 1.
    /// </summary>
    public bool IsInventMaxLevel(eInvent type)
    {
        int lv = UserProperty.InventLevel[type].Level;
        return !InventionDic[type].Value.ContainsKey(lv + 1);
    }

    /// <summary>
    /// Returns false at the first unfinished invention, so all members must be maxed for true.
    /// </summary>
    public bool IsAllInventFinished()
    {
        foreach (eInvent type in Enum.GetValues(typeof(eInvent)))
        {
            if (!IsInventMaxLevel(type))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Divides the sum of all invention levels by the total maximum from SetInventionTable. Any
    /// nonzero sum is raised to at least 0.001, so one level out of 2000 shows 0.001 rather than
    /// 0.0005, while no progress stays exactly 0.
    /// </summary>
    public float GetInventProgress()
    {
        float maxLevel = InventAllMaxLevel;
        float sumLevel = 0f;
        foreach (KeyValuePair<eInvent, UserInventData> pair in UserProperty.InventLevel)
        {
            sumLevel += pair.Value.Level;
        }

        float progress = sumLevel / maxLevel;
        progress = (sumLevel > 0f) ? Mathf.Max(0.001f, progress) : 0f;
        return progress;
    }

    /// <summary>
    /// Picks the cost table by currency and kind and reads the row for the current level. Unknown
    /// items get double.MaxValue, and the final round leaves that value unchanged.
    /// </summary>
    public double GetBattleItemLevelUpCost(eBattleItem type)
    {
        int lv = UserProperty.BattleFuncLevel[type].Value;
        double cost = 0d;
        switch (type)
        {
            case eBattleItem.GoldPower:
            case eBattleItem.GoldCriRatio:
            case eBattleItem.GoldLootRatio:
            case eBattleItem.GoldSupportPowerA:
            case eBattleItem.GoldSupportPowerB:
            case eBattleItem.GoldSupportPowerC:
                cost = BattleFactorDic[lv].Cost;
                break;
            case eBattleItem.GoldCriChance:
                cost = CriChanceGoldDic[lv].Cost;
                break;
            case eBattleItem.CandyRecoveryBattle:
            case eBattleItem.CandyRecoveryLobby:
            case eBattleItem.CandyPower:
            case eBattleItem.CandyCriRatio:
            case eBattleItem.CandyLootRatio:
                cost = BattleFactorGemDic[lv].Cost;
                break;
            case eBattleItem.CandyCriChance:
                cost = CriChanceGemDic[lv].Cost;
                break;
            default:
                cost = double.MaxValue;
                break;
        }
        // The candy tables store whole numbers, so rounding mainly matters for the gold tables;
        // those were already rounded when parsed.
        return Math.Round(cost);
    }

    public double GetBattleItemRawValue(eBattleItem type, int lv)
    {
        switch (type)
        {
            case eBattleItem.GoldPower: return BattleFactorDic[lv].AddPower;
            case eBattleItem.GoldCriRatio: return BattleFactorDic[lv].AddCriticalRatio;
            case eBattleItem.GoldLootRatio: return BattleFactorDic[lv].AddGoldLootRatio;
            case eBattleItem.GoldSupportPowerA: return BattleFactorDic[lv].AddSupportPowerA;
            case eBattleItem.GoldSupportPowerB: return BattleFactorDic[lv].AddSupportPowerB;
            case eBattleItem.GoldSupportPowerC: return BattleFactorDic[lv].AddSupportPowerC;
            case eBattleItem.GoldCriChance: return CriChanceGoldDic[lv].AddChance;
            case eBattleItem.CandyRecoveryLobby: return BattleFactorGemDic[lv].AddLobbyRecovery;
            case eBattleItem.CandyRecoveryBattle: return BattleFactorGemDic[lv].AddBattleRecovery;
            case eBattleItem.CandyPower: return BattleFactorGemDic[lv].AddPower;
            case eBattleItem.CandyCriRatio: return BattleFactorGemDic[lv].AddCriticalRatio;
            case eBattleItem.CandyLootRatio: return BattleFactorGemDic[lv].AddGoldLootRatio;
            case eBattleItem.CandyCriChance: return CriChanceGemDic[lv].AddChance;
        }
        return double.MinValue;
    }

    /// <summary>
    /// Same rule as the lobby check: maxed when the item's table has no row for the next level.
    /// Unknown items count as maxed.
    /// </summary>
    public bool IsBattleItemMaxLevel(eBattleItem type)
    {
        int lv = UserProperty.BattleFuncLevel[type].Value;
        switch (type)
        {
            case eBattleItem.GoldPower:
            case eBattleItem.GoldCriRatio:
            case eBattleItem.GoldLootRatio:
            case eBattleItem.GoldSupportPowerA:
            case eBattleItem.GoldSupportPowerB:
            case eBattleItem.GoldSupportPowerC:
                return !BattleFactorDic.ContainsKey(lv + 1);
            case eBattleItem.GoldCriChance:
                return !CriChanceGoldDic.ContainsKey(lv + 1);
            case eBattleItem.CandyRecoveryBattle:
            case eBattleItem.CandyRecoveryLobby:
            case eBattleItem.CandyPower:
            case eBattleItem.CandyCriRatio:
            case eBattleItem.CandyLootRatio:
                return !BattleFactorGemDic.ContainsKey(lv + 1);
            case eBattleItem.CandyCriChance:
                return !CriChanceGemDic.ContainsKey(lv + 1);
        }
        return true;
    }

    /// <summary>
    /// Looks up the quest's table entry for the player's current level on that quest. A level past
    /// the last table row throws.
    /// </summary>
    public QuestValueDB GetQuestLevelValue(eQuest q)
    {
        int lv = UserProperty.QuestLevel[q].Value;
        return QuestDic[q].Value[lv];
    }

    /// <summary>
    /// The purchase count is clamped to the row count, so after that many purchases the price stays
    /// at the row keyed by Count. Every count from the first reachable value up to Count needs a
    /// row.
    /// </summary>
    public double GetShopMeatGoldCost()
    {
        Dictionary<int, MeatGoldDB> meatGoldDic = GameHost.GameDB.MeatGoldDic;
        int buyCount = UserProperty.BuyGoodsCountMeatGold;
        buyCount = Mathf.Min(buyCount, meatGoldDic.Count);
        double cost = meatGoldDic[buyCount].Cost;
        return cost;
    }

    #region Buff management
    /// <summary>
    /// This getter also keeps the purchase speed-up icon in step with the buff, turning it on or
    /// off when the two disagree. Every read can therefore change the UI.
    /// </summary>
    public bool IsPurchaseSpeedUp
    {
        get
        {
            UISpeedUpBuffIconHandler iconHandler = GameHost.Bind.Battle.SpeedUpIconHandler;
            eSpeedUpAcquirePath path = eSpeedUpAcquirePath.Purchase;
            bool isActive = UserProperty.IsRemainShopSpeedBuff();
            bool isIconActive = iconHandler.GetBuffIconActiveState(path);
            if (isActive && !isIconActive)
                iconHandler.ActiveBuffIcon(path);
            else if (!isActive && isIconActive)
                iconHandler.InActiveBuffIcon(path);
            return isActive;
        }
    }

    /// <summary>
    /// Same icon syncing as the purchase getter, but the buff here counts as active while the
    /// ADSpeedBuff cooldown is running.
    /// </summary>
    public bool IsActiveADSpeedUp
    {
        get
        {
            UISpeedUpBuffIconHandler iconHandler = GameHost.Bind.Battle.SpeedUpIconHandler;
            eSpeedUpAcquirePath path = eSpeedUpAcquirePath.AdsReward;
            bool isActive = UserProperty.IsUnderCoolTime(eCoolTime.ADSpeedBuff);
            bool isIconActive = iconHandler.GetBuffIconActiveState(path);
            if (isActive && !isIconActive)
                iconHandler.ActiveBuffIcon(path);
            else if (!isActive && isIconActive)
                iconHandler.InActiveBuffIcon(path);
            return isActive;
        }
    }

    /// <summary>
    /// Same syncing for the gold buff icon, which is turned on with a 0 argument.
    /// GetBeastGoldLootRatio and GetBeastHitLootGold read this property, so their calls also sync
    /// the icon.
    /// </summary>
    public bool IsActiveADGoldBuff
    {
        get
        {
            UIBuffIconsHandler iconHandler = GameHost.Bind.Battle.BuffIconHandler;
            eBuffIconType iconType = eBuffIconType.Ads_RewardGoldBuff;
            bool isActive = UserProperty.IsUnderCoolTime(eCoolTime.ADGoldBuff);
            bool isIconActive = iconHandler.GetBuffIconActiveState(iconType);
            if (isActive && !isIconActive)
                iconHandler.ActiveBuffIcon(iconType, 0f);
            else if (!isActive && isIconActive)
                iconHandler.InActiveBuffIcon(iconType);
            return isActive;
        }
    }

    /// <summary>
    /// Stores the last applied speed ratio in tenths. It starts at 0, so the first SetGameSpeedBuff
    /// call always applies.
    /// </summary>
    public int GameSpeedBuffRatioCached { get; private set; }

    /// <summary>
    /// Adds up the active speed buffs in tenths and applies the result only when it differs from
    /// the cached ratio, or when forced. For example, the supply box and AD buffs give 10 + 3 + 5 =
    /// 18, which sets Time.timeScale to 1.8. Reading the three buff properties also updates their
    /// icons.
    /// </summary>
    public void SetGameSpeedBuff(bool forceSetup = false)
    {
        int purchaseSpeed = gameSpeedBuffRatioDefault;
        if (IsActiveSupplyBoxSpeedUp)
            purchaseSpeed += gameSpeedBuffRatioSupplyBox;
        if (IsPurchaseSpeedUp)
            purchaseSpeed += gameSpeedBuffRatioPurchase;
        if (IsActiveADSpeedUp)
            purchaseSpeed += gameSpeedBuffRatioAD;

        if (GameSpeedBuffRatioCached != purchaseSpeed || forceSetup)
        {
            float result = ((float)purchaseSpeed / gameSpeedBuffRatioDefault);
            GameSpeedBuffRatioCached = purchaseSpeed;

            Time.timeScale = result;
            GameHost.LobbyRuler.SetSpiritUIAnimationSpeed();
        }
    }

    /// <summary>
    /// Reads the three buff properties so their getters sync the icons with the current buff state.
    /// </summary>
    public void ReloadBuffIcons()
    {
        bool state1 = IsPurchaseSpeedUp;
        bool state2 = IsActiveADSpeedUp;
        bool state3 = IsActiveADGoldBuff;

        state1 = true;
        state2 = true;
        state3 = true;
    }
    #endregion

    /// <summary>
    /// The skill Constant scales the owner's current attack power and is divided evenly among the
    /// hits. Constant 2.5 at power 400 over 4 hits gives 250 per hit.
    /// </summary>
    public float GetBeastSkillDamageAmount(eProjectileType type, Beast projectileOwner, int affectCount = 1)
    {
        float amount = projectileOwner.Skill.Attribute.Constant;
        amount *= projectileOwner.GetAttackPower();
        amount /= affectCount;
        return amount;
    }


    /// <summary>
    /// Chooses the prefab source by ID band: 21xxxxx wrecks, 22xxxxx bollards, 23xxxxx troops,
    /// 24xxxxx props and 41xxxxx bosses. Any other ID returns null, as does any band whose source
    /// was never filled.
    /// </summary>
    public GameObject FindWreckPrefabByID(int wreckID)
    {
        GameObject returnPrefab = null;

        if (2100000 <= wreckID && wreckID < 2200000)
        {
            returnPrefab = GameHost.GameDB.WreckDic[wreckID];
        }
        else if (2200000 <= wreckID && wreckID < 2300000)
        {
            returnPrefab = GameHost.GameDB.BollardDic[wreckID];
        }
        else if (2300000 <= wreckID && wreckID < 2400000)
        {
            returnPrefab = GameHost.GameDB.TroopDBDic[wreckID].Prefab;
        }
        else if (2400000 <= wreckID && wreckID < 2500000)
        {
            returnPrefab = GameHost.GameDB.ProbDic[wreckID];
        }
        else if (4100000 <= wreckID && wreckID < 4200000)
        {
            returnPrefab = GameHost.GameDB.BossDic[wreckID];
        }

        return returnPrefab;
    }

    public WreckStatus GetRelevantWreckStatus(int id, long stage)
    {
        WreckStatus status = new WreckStatus();
        status.ID = id;

        // The last digit is dropped to find the base row: 2101301 looks up BuildingDic[2101300].
        // IDs that differ only in that digit therefore share HP and gold seeds.
        int mording = id % 10;
        int offset = id - mording;
        BuildingStatusDB statusDB = BuildingDic[offset];

        // Stage 1 gives 5 + 1 = 6 base HP. At stage 10 the curve gives (10^1.9)^1.01 × 10 ≈ 830,
        // so HP is about 835 before HPSeed and the random ±15% spread, whose factor lies between
        // 0.85 and 1.15.
        status.MaxHP = 5.0f + GetRelevantWreckHP(stage);
        status.MaxHP *= statusDB.HPSeed;

        // 체력 오르내림이 있다고 함...
        status.MaxHP *= 1 - ((UnityEngine.Random.value - 0.5f) * 2 * 0.15f);

        // 방어력 계산
        status.Def = 1f + stage * 0.001f;

        // Total gold is HP × GoldSeed, clamped to long.MaxValue. RemainGold starts at twice that,
        // except when clamped, since doubling would overflow.
        double goldSeed = (status.MaxHP * statusDB.GoldSeed);
        status.CrackTotalGold = (goldSeed <= Int64.MaxValue) ? Convert.ToInt64(goldSeed) : Int64.MaxValue;

        status.RemainGold = (status.CrackTotalGold != Int64.MaxValue) ? status.CrackTotalGold * 2 : Int64.MaxValue;

        status.GoldPerDamage = statusDB.GoldSeed;
        return status;
    }

    public float GetRelevantWreckHP(long stage)
    {
        // HP grows as stage^1.9 raised to (1 + stage/1000), then multiplied by stage, so the
        // exponent itself climbs with the stage. stage/1000f divides in float, so stage 500 gives
        // an exponent of 1.5.
        float returnValue = (Mathf.Pow(Mathf.Pow(stage, 1.9f), 1 + (stage / 1000f)) * stage);
        return returnValue; 
    }

    /// <summary>
    /// Bosses reuse the matching wreck's stats: the boss ID is folded into the wreck range, so
    /// 4101301 becomes 2101301. HP is then multiplied by 12, or by 13 at stage 1800 and 14 at stage
    /// 2000. The gold total is cut to a quarter, and RemainGold is set to that quarter, not
    /// doubled.
    /// </summary>
    public WreckStatus GetRelevantBossStatus(int id, long stage)
    {
        float thisStageStrentgh = 0f;
        switch (stage)
        {
            case 1800: thisStageStrentgh = 13; break;
            case 2000: thisStageStrentgh = 14; break;
            default: thisStageStrentgh = 12; break;
        }

        int wreckID = id % GameHost.GameDB.WreckBaseID;
        wreckID += GameHost.GameDB.WreckBaseID;
        WreckStatus baseStatus = GetRelevantWreckStatus(wreckID, stage);
        baseStatus.ID = id;
        baseStatus.MaxHP *= thisStageStrentgh;
        // Convert.ToInt64 rounds the double to the nearest whole number, with halves going to
        // even. A crack total of 1000 becomes 250.
        baseStatus.CrackTotalGold = Convert.ToInt64(baseStatus.CrackTotalGold * 0.25);
        baseStatus.RemainGold = baseStatus.CrackTotalGold;

        return baseStatus;
    }

    public float GetBossPower()
    {
        long stage = UserProperty.CurrentStage.Value;

        // Uses the total troop DPS for the stage and keeps 0.2 × 0.25 = 5% of it, raised by 12.5%
        // at stage 1800 and by 27.5% at stage 2000.
        float value = GetEachTroopDPS(1, stage);

        value *= BattleTroopBehindWreckRatio;
        value *= 0.25f; // 스폰되는 몬스터의 25% 수준으로 설계됨.
        if (stage == 1800)
            value *= 1.125f;
        else if (stage == 2000)
            value *= 1.275f;
        return value;
    }

    /// <summary>
    /// Same 5% of total troop DPS as GetBossPower, without the extra factors for stages 1800 and
    /// 2000.
    /// </summary>
    public float GetParkingTowerBossPower()
    {
        long stage = UserProperty.CurrentStage.Value;

        float value = GetEachTroopDPS(1, stage);
        value *= BattleTroopBehindWreckRatio;
        value *= 0.25f; // 스폰되는 몬스터의 25% 수준으로 설계됨.
        return value;
    }

    /// <summary>
    /// The last digit of the stage sets the wave size, with 0 counting as 10, times 3. Stage 23
    /// gives 9 troops: 9 × 0.2 = 1.8 rounds to 2 behind, and 9 × 0.8 = 7.2 rounds to 7 in front.
    /// Any area other than FrontTroop gets the behind share.
    /// </summary>
    public int GetRelevantTroopCount(long stage, eSpawnArea where)
    {
        int count = (int)(stage % 10);
        count = (count == 0) ? 10 : count;
        count *= 3;
        float raw = (where != eSpawnArea.FrontTroop) ? count * BattleTroopBehindWreckRatio : count * (1f - BattleTroopBehindWreckRatio);

        int returnValue = (int)Mathf.Round(raw);
        return returnValue;
    }


    public float GetRelevantTroopTotalDPS(long stage)
    {
        // The extra-DPS ratio steps by stage: below 200 it is 0.15, then 0.2, 0.35 from 300, 0.395
        // from 600, 0.42 from 1200 and 0.45 from 1800. The ternaries must run from the highest
        // band down, because each lower check overwrites the one before.
        float stageRatio = (stage < 1800) ? 0.42f : 0.45f;
        stageRatio = (stage < 1200) ? 0.395f : stageRatio;
        stageRatio = (stage < 600) ? 0.35f : stageRatio;
        stageRatio = (stage < 300) ? 0.2f : stageRatio;
        stageRatio = (stage < 200) ? 0.15f : stageRatio;

        float additinalTroopValue = (stage < 100) ? 0 : Mathf.Log10((float)stage) * stage * stageRatio;

        // The first term simplifies to stage / (4.3 − 0.001 × stage). Stage 100 gives 100 / 4.2 ≈
        // 23.8, plus log10(100) × 100 × 0.15 = 30, for about 53.8. Below stage 100 the log term is
        // 0.
        float value = stage * (stage / (stage * (4.3f - (stage * 0.001f)))) + additinalTroopValue;
        return value;
    }

    public long GetTroopBreakGold()
    {
        long stage = UserProperty.CurrentStage.Value;
        // Troop gold grows as stage^1.8. Stage 10 gives 63.1, which rounds to 63. Mathf.RoundToInt
        // returns an int before widening to long.
        long value = Mathf.RoundToInt(Mathf.Pow(stage, 1.8f));
        return value;
    }

    public long GetRelevantShopGold()
    {
        int killedTroop = 0;
        float scale = 1f + BattleStatusDic[eBattleStatus.GoldLootRatio];
        double returnValue = killedTroop * 25 * scale;
        long result = Convert.ToInt64(returnValue);
        result = result >= 1000 ? result : 1000;

        return result;
    }

    /// <summary>
    /// Adds up the DropChance of each candidate, so every ID in the list must exist in
    /// EquipItemDic. Duplicate IDs are counted again.
    /// </summary>
    public float GetChanceSumEquipItem(List<int> candidList)
    {
        float chanceSum = 0.0f;

        for (int i = 0; i < candidList.Count; i++)
        {
            int thisEquipID = candidList[i];
            float thisChance = EquipItemDic[thisEquipID].DropChance;
            chanceSum += thisChance;
        }
        return chanceSum;
    }

    /// <summary>
    /// Sums the invention pick weights, skipping excluded types. With none excluded the total is
    /// 1420; excluding AddAtk leaves 1320.
    /// </summary>
    public float GetChanceSumInventItem(List<eInvent> exceptList = null)
    {
        float chanceSum = 0.0f;

        foreach (KeyValuePair<eInvent, int> pair in InventPickBasePercentDic)
        {
            if (exceptList != null && exceptList.Contains(pair.Key)) continue;

            float thisChance = pair.Value;
            chanceSum += thisChance;
        }
        return chanceSum;
    }

    public int GetCandyForCookTime(TimeSpan remainTime)
    {
        double remainMin = remainTime.TotalMinutes;
        // Rounds the remaining minutes with half-to-even rounding, charges 10 candy per minute,
        // and caps the result at 300. So 12.4 minutes costs 120, 2.5 minutes costs 20, and any
        // time from 30 minutes up costs 300.
        double cady = Math.Round(remainMin, 0) * 10; //분당 10
        cady = Math.Min(cady, 300);

        return Convert.ToInt32(cady);
    }


    public float GetBeastRawPower(int id)
    {
        int currentLv = UserProperty.BeastLevel[id].Value;

        float initPower = BeastDic[id].BasePower;
        float powerPerLv = BeastDic[id].PowerPerLv;

        if (currentLv == 0) return initPower;

        // Level n adds PowerPerLv × n(n + 1)/2 on top of the base, so each level is worth more
        // than the last. Base 10 with 2 per level at level 3 gives 10 + 2 × 6 = 22. Level 0
        // returns the base early.
        float sum_1 = (currentLv + 1) * 0.5f * powerPerLv * currentLv;
        float total = sum_1 + initPower;
        return total;
    }

    public float GetBeastRawMaxStamina(int id)
    {
        int currentLv = UserProperty.BeastLevel[id].Value;
        // Indexes the precomputed stamina table with the player's level, so the level must not
        // exceed BeastMaxLevel.
        return BeastDic[id].MaxStaminaTable[currentLv];
    }

    public float GetBeastRawMoveSpeed(int id)
    {
        return BeastDic[id].MoveSpeed;
    }

    public float GetBeastRawGoldLootChance(int id)
    {
        return BeastDic[id].LootChance;
    }

    public float GetBeastRawGoldLootRatio(int id)
    {
        return 1f;
    }

    /// <summary>
    /// Battle and equipment bonuses both scale the raw power and are added to it. Raw 100 with 0.5
    /// and 0.2 gives 170.
    /// </summary>
    public float GetBeastPower(int id)
    {
        float base_value = GetBeastRawPower(id);
        float battle_bonus = BattleStatusDic[eBattleStatus.Power];
        float equip_bonus = GetBeastEquipValue(id, eStat.Power);

        float t_v_1 = base_value * battle_bonus;
        float t_v_2 = base_value * equip_bonus;

        float total = base_value + t_v_1 + t_v_2;
        return total;
    }

    public float GetBeastMaxStamina(int id)
    {
        float base_value = GetBeastRawMaxStamina(id);
        return base_value;
    }

    /// <summary>
    /// Defense starts at 1 and only equipment adds to it; a 0.3 equipment bonus gives 1.3.
    /// </summary>
    public float GetBeastDefense(int id)
    {
        float base_value = 1f;

        float equip_bonus = GetBeastEquipValue(id, eStat.Def);

        float t_v_2 = base_value * equip_bonus;

        float total = base_value + t_v_2;
        return total;
    }
    public float GetBeastMoveSpeed(int id)
    {
        float base_value = GetBeastRawMoveSpeed(id);
        float equip_bonus = GetBeastEquipValue(id, eStat.MoveSpeed);

        float t_v_2 = base_value * equip_bonus;

        float total = base_value + t_v_2;
        return total;
    }

    /// <summary>
    /// Capped at 1 because it is a probability: base 0.6 with a battle bonus of 0.5 and equipment
    /// of 0.2 would give 1.02, which becomes 1.
    /// </summary>
    public float GetBeastGoldLootChance(int id)
    {
        float base_value = GetBeastRawGoldLootChance(id);
        float battle_bonus = BattleStatusDic[eBattleStatus.GoldLootChance];
        float equip_bonus = GetBeastEquipValue(id, eStat.LootChance);

        float t_v_1 = base_value * battle_bonus;
        float t_v_2 = base_value * equip_bonus;

        float total = base_value + t_v_1 + t_v_2;
        total = Mathf.Min(1f, total);

        return total;
    }

    /// <summary>
    /// Starts from a base ratio of 1, adds the battle and equipment bonuses, and multiplies by 1.35
    /// while the AD gold buff runs. Bonuses of 0.5 and 0.2 with the buff give 1.7 × 1.35 = 2.295.
    /// </summary>
    public float GetBeastGoldLootRatio(int id)
    {
        float base_value = GetBeastRawGoldLootRatio(id);
        float battle_bonus = BattleStatusDic[eBattleStatus.GoldLootRatio];
        float equip_bonus = GetBeastEquipValue(id, eStat.LootRatio);
        float lootBuff = (IsActiveADGoldBuff) ? ADGoldBuff : 1f;

        float t_v_1 = base_value * battle_bonus;
        float t_v_2 = base_value * equip_bonus;

        float total = (base_value + t_v_1 + t_v_2) * lootBuff;
        return total;
    }

    /// <summary>
    /// Meat loot chance comes only from the battle status, so every beast gets the same value and
    /// id is not used.
    /// </summary>
    public float GetBeastMeatLootChance(int id)
    {
        float battle_bonus = BattleStatusDic[eBattleStatus.MeatLootChance];
        float total = battle_bonus;
        return total;
    }

    public float GetBeastCandyLootChance(int id)
    {
        return 0f;
    }

    /// <summary>
    /// The battle and equipment bonuses multiply the beast's own base chance: base 0.1 with bonuses
    /// of 0.5 and 0.2 gives 0.17. The result is not capped at 1, unlike the gold loot chance.
    /// </summary>
    public float GetBeastCriChance(int id)
    {
        float base_value = BeastDic[id].CriChance;
        float battle_bonus = BattleStatusDic[eBattleStatus.CriChance];
        float equip_bonus = GetBeastEquipValue(id, eStat.CriChance);

        float t_v_1 = base_value * battle_bonus;
        float t_v_2 = base_value * equip_bonus;

        float total = base_value + t_v_1 + t_v_2;
        return total;
    }

    /// <summary>
    /// The crit ratio adds everything to a flat 1.1, with no per-beast base. Bonuses of 0.5 and 0.2
    /// give a multiplier of 1.8.
    /// </summary>
    public float GetBeastCriRatio(int id)
    {
        float base_value = 0.1f;
        float battle_bonus = BattleStatusDic[eBattleStatus.CriRatio];
        float equip_bonus = GetBeastEquipValue(id, eStat.CriRatio);

        float t_v_1 = battle_bonus;
        float t_v_2 = equip_bonus;

        float total = 1f + base_value + t_v_1 + t_v_2;
        return total;
    }

    public float GetBeastAfterAttack(int id)
    {
        float base_value = BeastDic[id].AfterAttack;
        
        
        return base_value;
    }


    public double GetBeastLevelUpCost(int id)
    {
        int currentLv = UserProperty.BeastLevel[id].Value;
        long seedValue = BeastDic[id].LvUpGoldSeedCost;
        double invent_reduceValue = 1f - LobbyStatusDic[eLobbyStatus.ReduceBeastLevelUpCost];

        // The base cost is a triangular sum of the seed, multiplied by level / 10 from level 10
        // upward and then by the invention discount. Level 20 with seed 100 gives 210 × 100 =
        // 21000, times 2, times 0.9 for a 10% discount, which is 37800. Level 5 gives 15 × 100 =
        // 1500 with no multiplier.
        double returnValue = Math.Round((currentLv + 1) * 0.5d * currentLv * seedValue, 0);
        returnValue *= Math.Max(1, currentLv / 10d);
        returnValue *= invent_reduceValue;

        double result = Math.Round(returnValue);
        return result;
    }

    public int GetBeastUnionCost(int id)
    {
        int seedValue = BeastDic[id].UnionCost;
        float reduceValue = LobbyStatusDic[eLobbyStatus.DiscountComposite];

        // The discount is applied and then truncated toward zero. Cost 1001 at 0.7 gives 700.7,
        // which becomes 700.
        seedValue = (int)(seedValue * reduceValue);
        return seedValue;
    }

    /// <summary>
    /// Converts one hit's damage into gold taken from the wreck's remaining pool. Loot is damage ×
    /// GoldPerDamage, capped at what remains. For example, damage 100 at 2 gold per damage against
    /// 150 remaining yields 150 and empties the wreck. The loot is then scaled by the beast's loot
    /// rate plus any gold buff constant. isBuffed reports whether the AD buff or either skill buff
    /// applied.
    /// </summary>
    public long GetBeastHitLootGold(Beast beast, Wreck victim, float damage, out bool isBuffed)
    {
        isBuffed = false;
        if (victim.Stat.RemainGold == 0) return 0;

        isBuffed = IsActiveADGoldBuff;
        float thisStageBuff = 0;
        // The beast's own AttackGoldUp skill counts only while it is switched on.
        if (beast.Skill.Attribute.SkillType == eSkillType.AttackGoldUp && beast.Skill.IsSkillOn)
        {
            isBuffed = true;
            thisStageBuff = beast.Skill.Attribute.Constant;
        }

        // The party-wide buff replaces the beast's own skill constant instead of adding to it, so
        // when both are active only the party value counts.
        if (GameHost.BattleBuffInfos.IsOnAttackGoldUpWhole)
        {
            isBuffed = true;
            thisStageBuff = GameHost.BattleBuffInfos.AttackGoldUpWholeConstant;
        }
            

        double thisLoof = victim.Stat.GoldPerDamage * damage;
        thisLoof = ((thisLoof > victim.Stat.RemainGold) ? victim.Stat.RemainGold : thisLoof);

        victim.Stat.RemainGold = victim.Stat.RemainGold - Convert.ToInt64(thisLoof);
        victim.Stat.RemainGold = (victim.Stat.RemainGold >= 0) ? victim.Stat.RemainGold : 0;
        // With a loot rate of 1.35 and a buff constant of 0.75, the 150 gold taken becomes 150 ×
        // 2.1 = 315 paid out. The amount removed from the wreck is not scaled.
        float rate = beast.Stat.GoldLootRate + thisStageBuff;

        long result = Convert.ToInt64(thisLoof * rate);

        return result;
    }

    /// <summary>
    /// Lobby recovery is 0.25% of raw max stamina, scaled by the lobby recovery bonus, plus a flat
    /// 15. For example, 1000 stamina with 0.2 gives 1000 × 0.0025 × 1.2 + 15 = 18.
    /// </summary>
    public float GetBeastLobbyRecovery(int id)
    {
        float orign = GetBeastRawMaxStamina(id);
        float baseReco = 0.0025f;
        float inventReco = LobbyStatusDic[eLobbyStatus.Recovery];
        float def = orign * baseReco * (1f + inventReco) + 15;

        return def;
    }

    public float GetBeastBattleRecovery(int id)
    {
        float orign = GetBeastRawMaxStamina(id);
        float baseReco = BeastDic[id].BaseRecover;
        float battleReco = BattleStatusDic[eBattleStatus.Recovery];
        float jewelReco = GetBeastEquipValue(id, eStat.Recovery);

        // The bonus is weighted by the beast's own BaseRecover, so it matters less for slow
        // healers. For example, 1000 × 0.01 × (1 + 0.01 × (0.5 + 0.5)) = 10.1.
        float def = orign * baseReco * (1f + baseReco * (battleReco + jewelReco));
        return def;
    }


    /// <summary>
    /// Sums stat values over the player's equipment that sits in a slot listed in
    /// EquipMaster.SetSlotDic and whose role matches the beast's role. Each piece reports one stat
    /// kind through GetStatValue, and only pieces whose kind matches the requested stat are added.
    /// Items that are not equipped, or are meant for another role, add nothing.
    /// </summary>
    public float GetBeastEquipValue(int id, eStat type)
    {
        eBeastRole role = BeastDic[id].Role;
        float equipStatSum = 0f;
        var setSlots = GameHost.LobbyRuler.EquipMaster.SetSlotDic;

        UserProperty.EquipList.ForEach((i) =>
        {
            if (setSlots.ContainsKey(i.Place))
            {
                if (i.Role == role)
                {
                    eStat compareType = eStat.Nothing;
                    EquipItemDB thisEquipDB = EquipItemDic[i.ID];
                    float thisValue = thisEquipDB.GetStatValue(i.Level, out compareType);

                    if (compareType == type)
                    {
                        equipStatSum += thisValue;
                    }
                }
            }

        });

        return equipStatSum;
    }

    public float GetSupportDropFirePower()
    {
        float ratio = BattleStatusDic[eBattleStatus.AddSupportPowerA];

        return ratio;
    }

    /// <summary>
    /// Healing is a flat 30 scaled by the AddSupportPowerB status. A status of 1.5 heals 45.
    /// </summary>
    public float GetSupportHealPower()
    {
        float basePower = 30f;
        float ratio = BattleStatusDic[eBattleStatus.AddSupportPowerB];

        return basePower * ratio;
    }

    public float GetSupportAttackerPower()
    {
        float ratio = BattleStatusDic[eBattleStatus.AddSupportPowerC];

        return ratio;
    }

    public double GetOfflineGold(double leaveMinute)
    {

        float invent_value = GetInventionValue(eInvent.OfflineGold);
        // The cap is three days (4320 minutes) of gold per minute at the 5% rate, scaled by the
        // OfflineGold invention. At 100 gold per minute with no invention, 60 minutes away pays
        // 300, and the pay stops rising at the 21600 cap.
        double returnValue = UserProperty.BeastGoldPerMinute * 60 * 24 * 3 * (1f + invent_value);
        returnValue *= GameHost.GameDB.LeaveRewardGoldRatio; // 마스터 효율 5%
        double studyValue = UserProperty.BeastGoldPerMinute * leaveMinute;
        studyValue *= GameHost.GameDB.LeaveRewardGoldRatio;
        studyValue *= 1f + invent_value;
        studyValue = (studyValue > returnValue) ? returnValue : studyValue;

        return Math.Round(studyValue, 0);
    }

    /// <summary>
    /// The checks run in order. Cheat mode returns 1. Before tutorial step 2000 and below beast
    /// level 120 the chance is 0. The first mutation of the default beast is guaranteed while ID +
    /// 1 is still unknown. Otherwise the chance is the lobby MutantChance plus 0.00002 per level
    /// above 120, so level 620 adds 0.01. BeastKnownDic must have the ID + 1 key for the default
    /// beast.
    /// </summary>
    public float GetMutantChance(int id)
    {
        if (IsCheatModeMutantChance) return 1f;

        if (UserProperty.Tutorial < 2000)
            return 0f;

        int thisBuildingLv = UserProperty.BeastLevel[id].Value;

        if (thisBuildingLv < 120) return 0f;

        if (id == DefaultNewBeastID
            && UserProperty.BeastKnownDic[id + 1] == false)
            return 1f;

        // Reseeds Unity's global random state from a value drawn from that same generator before
        // NewbieID makes its own draw.
        UnityEngine.Random.InitState(UnityEngine.Random.Range(0, int.MaxValue));

        float add0 = (thisBuildingLv - 120) * 0.00002f;

        float result = LobbyStatusDic[eLobbyStatus.MutantChance] + add0;
        return result;
    }

    public TimeSpan GetBattleSupportFireCoolTime(eCoolTime type)
    {
        float curInvent = 0f;
        if (type == eCoolTime.BattleAssistA)
        {
            curInvent = GetInventionValue(eInvent.ReduceSupportSkillCooltimeA);
        }
        else if (type == eCoolTime.BattleAssistB)
        {
            curInvent = GetInventionValue(eInvent.ReduceSupportSkillCooltimeB);
        }
        else if (type == eCoolTime.BattleAssistC)
        {
            curInvent = GetInventionValue(eInvent.ReduceSupportSkillCooltimeC);
        }

        // Only the A, B and C cooldowns are reduced, each by its own invention. Every other type
        // uses the CoolTimeDic value as it stands. Any type missing from CoolTimeDic throws.
        double baseValue = CoolTimeDic[type].TotalSeconds;
        double value = baseValue * (1f - curInvent);

        TimeSpan timeSpan = TimeSpan.FromSeconds(value);

        return timeSpan;
    }

    public eMapType GetMapTypeById(int id)
    {
        string idString = id.ToString();

        // Takes the fifth digit of the decimal ID. For example, 41013 has '3' at index 4, which
        // gives City. IDs shorter than five characters, and digits above 4, give AnyWhere.
        int exFindIndex = 4;
        int exFindIndexValue = 0;

        for (int i = 0; i < idString.Length; i++)
        {
            if (i == exFindIndex)
            {
                exFindIndexValue = Convert.ToInt32(idString[i].ToString());
                break;
            }
        }
        eMapType returnValue = eMapType.AnyWhere;
        switch (exFindIndexValue)
        {
            case 0: returnValue = eMapType.AnyWhere; break;
            case 1: returnValue = eMapType.Field; break;
            case 2: returnValue = eMapType.EnterCity; break;
            case 3: returnValue = eMapType.City; break;
            case 4: returnValue = eMapType.LeaveCity; break;
            default: break;
        }
        return returnValue;
    }


    /// <summary>
    /// Divides the stage's total troop DPS evenly among the given number of troops.
    /// </summary>
    public float GetEachTroopDPS(float totalTroopNum, long stage)
    {
        float rawValue = GetRelevantTroopTotalDPS(stage);
        float value = rawValue / totalTroopNum;
        return value;
    }

    public float GetDamageByDPS(float targetDPS, float fireCount, float attackDelay)
    {
        // Damage per shot is the DPS share per shot times the time a burst covers: the attack
        // delay plus 0.1 seconds for each extra shot. For example, DPS 30 with 3 shots and a delay
        // of 2 gives 10 × 2.2 = 22.
        float value = targetDPS / fireCount;

        value *= attackDelay + 0.1f * (fireCount - 1);
        return value;
    }

    #region Troop generate

    public float GetBeastSpawnDelay()
    {
        // Unity's float Random.Range includes both ends, so the delay can be anywhere from 0 to
        // 1.5 seconds.
        return UnityEngine.Random.Range(0f, 1.5f);
    }

    public float GetTroopNormalAttackHitProbability()
    {
        return 0.8f;
    }


    public float GetTroopAttackDelay()
    {
        float value = UnityEngine.Random.Range(1.5f, 2.5f);
        return value;
    }

    #endregion
    #region Support projectile

    public float GetSupplyBoxMeteoDamageAmount(int affectCount)
    {
        // Meteor damage is a share of the leftmost live wreck's maximum HP, split across the hits.
        // It returns 0 when no wreck is alive.
        Wreck firstLineWreck = GameHost.BattleWreckGenerator.FindMostLeftSideLiveWreck();

        if (firstLineWreck == null)
        {
            return 0.0f;
        }

        float amount = firstLineWreck.Stat.MaxHP * SupplyBoxMeteorPower;
        float calculatedAmount = amount / affectCount;

        return calculatedAmount;
    }

    /// <summary>
    /// These two forward the AddSupportPowerA and AddSupportPowerC statuses unchanged as projectile
    /// damage.
    /// </summary>
    public float GetSupportFireDropFireDamageAmount()
    {
        return GetSupportDropFirePower();
    }


    public float GetSupportFireHealAmount()
    {
        float rawAmount = GetSupportHealPower();

        return rawAmount;
    }

    public float GetSupportFireAttackerDamageAmount()
    {
        return GetSupportAttackerPower();
    }

    public float GetSupplyBoxActiveProbability()
    {
        return SupplyBoxShowChance;
    }

    /// <summary>
    /// The supply box speed-up lasts this many stages when a caller loads the counter that
    /// UpdateSupplyBoxSpeedUpRemainStageCount decrements.
    /// </summary>
    public int GetSupplyBoxSpeedUpStageCount()
    {
        return 5;
    }

    public float GetSupportFireHealerDuration()
    {
        return 40f;
    }

    public float GetSupportFireAttackerDuration()
    {
        return 60f;
    }

    public float GetInvincibilityDuration()
    {
        return 8f;
    }

    #endregion

    public int GetSupplyBoxADCandy()
    {
        // The integer Random.Range excludes its upper bound, so the base is 51 to 65 and each
        // cancel adds 9 to 19. Three cancels give at least 51 + 27 = 78 and at most 65 + 57 = 122.
        // The total is capped at 200.
        int baseCandy = UnityEngine.Random.Range(51, 66);
        int candy = baseCandy + SupplyBoxADCancelCount * UnityEngine.Random.Range(9, 20);
        candy = Mathf.Min(candy, 200);
        return candy;
    }
}
