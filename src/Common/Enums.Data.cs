// Names are the table asset names (Resources/Tables) and the rows of the Index table.
public enum eTable
{
    /// <summary>
    /// Index is 0 and Localize is 20; since the names are the asset and row names, renaming a
    /// member changes what it finds.
    /// </summary>
    Index, Wreck, Beast, Mutant, EquipItem, BattleFactor, CriChanceGold, BattleFactorGem, CriChanceGem,
    CreatorFactor, CreatorAuto, LobbySpace, CreatorUpgrade, UpgradeChance, AccountLevel,
    MeatGold, MeatEgg, Shop, Quest, Invention, Localize
}

public enum eLobbyStatus
{
    Space, CreatorTime, CreatorMaxCount, AutoCreate, AutoUnion, UnionUpgradeChance,
    CreatorUpgrade, OverClock, DiscountComposite, MutantChance, Recovery, ReduceBeastLevelUpCost
}

public enum eBattleItem
{
    /// <summary>
    /// The seven Gold items take 0 to 6 and the Candy items 7 to 12.
    /// </summary>
    GoldPower, GoldCriChance, GoldCriRatio, GoldLootRatio, GoldSupportPowerA, GoldSupportPowerB, GoldSupportPowerC,
    CandyPower, CandyCriChance, CandyCriRatio, CandyLootRatio, CandyRecoveryBattle, CandyRecoveryLobby
}

public enum eBattleStatus
{
    Power, CriChance, CriRatio, GoldLootChance, GoldLootRatio, MeatLootChance, Recovery, BonusBoxPercent,
    WreckDropGoldChance, WreckDropGoldRatio, WreckDropCandyChance, WreckDropMeatChance,
    AddSupportPowerA, AddSupportPowerB, AddSupportPowerC, ReduceSupportCoolA, ReduceSupportCoolB, ReduceSupportCoolC
}

// Values are the string IDs of the names (description = ID + 1) and follow the Invention table columns.
public enum eInvent
{
    /// <summary>
    /// The IDs step by 100 and are explicit, so order does not change them; e.g. OfflineGold
    /// 50500600 has its description at 50500601.
    /// </summary>
    AddAtk = 50500100,
    AddStageRecovery = 50500200,
    WreckHitGoldChance = 50500300,
    WreckHitGoldRatio = 50500400,
    WreckHitMeatChance = 50500500,
    OfflineGold = 50500600,
    WreckBreakGoldChance = 50500700,
    WreckBreakGoldRatio = 50500800,
    WreckBreakCandyChance = 50500900,
    WreckBreakMeatChance = 50501000,
    AddUpgradeChance = 50501100,
    AddSupplyBoxChance = 50501200,
    ReduceUnionCost = 50501300,
    ReduceSupportSkillCooltimeA = 50501400,
    ReduceSupportSkillCooltimeB = 50501500,
    ReduceSupportSkillCooltimeC = 50501600,
    ReduceCookTIme = 50501700,
    AddMutantChance = 50501800,
    AddCriRatio = 50501900,
    ReduceBeastLevelUpCost = 50502000
}

// Values are the string IDs of the quest names, in the Quest table's column order.
public enum eQuest
{
    /// <summary>
    /// Only the first ID is fixed: each later member adds 1, ending with BeastSpace = 50609112, so
    /// inserting a member shifts every later ID.
    /// </summary>
    NewBeast = 50609101,
    AccountLevel,
    Stage,
    NewMutant,
    UseSupport,
    CreateBeast,
    UnionBeast,
    EquipFind,
    EquipCook,
    InventProgress,
    SumBeastLevel,
    BeastSpace
}

public enum eCoolTime
{
    /// <summary>
    /// The five AD entries are 0 to 4; BattleAssistA starts at 5.
    /// </summary>
    ADSpeedBuff, ADGoldBuff, ADCandy, ADRecovery, ADCupTime,
    BattleAssistA, BattleAssistB, BattleAssistC, BattleAssistD, BattleHard, BattleOverload, EquipCook
}

public enum ePropertyCode { FREE_GAME }

/// <summary>
/// Nothing is 0, so an unset eStat field reads as Nothing.
/// </summary>
public enum eStat { Nothing, Power, Def, MoveSpeed, Recovery, LootChance, LootRatio, CriChance, CriRatio }

public enum eTraitType { }

public enum eStageType { NormalStage, SubBossStage, MainBossStage }

// Values are the numbers in the Shop table's type column.
public enum eShopGoods { IAP, IAP_Package, SpeedBuff, MeatGold, MeatEgg }

public enum eResultShop { NO_ID, DISCONNECT }

public enum eIAPProduct
{
    Egg_2000, Egg_5000, Egg_10000, Egg_30000, Egg_50000, Egg_100000,
    Package_A, Package_B, Package_C, Package_D
}

public enum eSpeedUpAcquirePath { Purchase, AdsReward }
