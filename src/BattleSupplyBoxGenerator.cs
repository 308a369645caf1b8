/*
 * Decides for each stage whether a single supply box appears and which reward it carries, then
 * hands that choice to a BattleSupplyBox that is created only once. Initialize creates the box and
 * a table that maps each eSupplyBoxType to an item executor, a sound name and an opening effect;
 * PrepareSupplyBox depends on both. For each stage, a random roll against a DB probability decides
 * whether the box appears. Gold rewards are derived from the wreck generator's crack gold, and a
 * weighted pick over the DB chance table chooses the type. getItemInfo then packages the amounts,
 * icon counts and an effect/sound callback, which the executor receives through its Initialize
 * method.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/*
 * 전투중 스테이지 내에서 Supply Box를 그때그때 만들어줍니다.
 */

public class SupplyBoxItemInfo
{
    /// <summary>
    /// Plays the given sound at the given priority and spawns the effect at the position;
    /// getItemInfo fills it, and it uses only its own arguments.
    /// </summary>
    public Action<eSFX_Priority,string,FXDestroySelf,Vector3> PlayOpenFXAndSFX;
    public Transform SupplyBoxTrans;
    public string StrSoundName;
    public FXDestroySelf OpenFX;
    /// <summary>
    /// Whole-number reward, set for the Gold, SuperGold, Meat, Candy and Ads types.
    /// </summary>
    public long TouchedItemGetAmount;
    /// <summary>
    /// Fractional reward, used only by the heal types (0.25 and 1).
    /// </summary>
    public float TouchedDemicalAmount;
    /// <summary>
    /// Left at 0 for the heal, meteo, speed-up and ads types.
    /// </summary>
    public int ItemIconCount;
}

public class BattleSupplyBoxGenerator
{
    private GameObject prefab;
    private BattleSupplyBox supplyBox;
    private Transform itemBoxParent;

    private long touchedGoldAmount;
    private long touchedSuperGoldAmount;

    /// <summary>
    /// One row of the type table built in Initialize.
    /// </summary>
    private class SupplyBoxInfo
    {
        public SupplyBoxInfo(ISupplyBoxItem executor, string sfxName, FXDestroySelf openFX)
        {
            sfxFileName = sfxName;
            boxOpenFX = openFX;
            boxItemExecutor = executor;
        }

        public string sfxFileName { get; private set; }
        public FXDestroySelf boxOpenFX { get; private set; }
        public ISupplyBoxItem boxItemExecutor { get; private set; }
    }

    /// <summary>
    /// Each executor instance is reused across stages and re-initialized whenever its type is
    /// picked; Ads is given a SupplyBoxItem_SpeedUp with the speed-up sound and effect.
    /// </summary>
    private Dictionary<eSupplyBoxType,SupplyBoxInfo> supplyBoxInfos;

    /// <summary>
    /// ItemBox 설정 차지비만큼 random값이 0.0f ~ 합계 내에서 선정되도록 env 설정이 된 상태.
    /// </summary>
    private float itemBoxChanceSum
    {
        get
        {
            // Sum of every weight in the DB table, including Ads, recomputed on each access.
            float sumValue = GameHost.GameDB.SupplyBoxItemChanceDic.Values.Sum();
            return sumValue;
        }
    }

    /// <summary>
    /// 광고 출현 시 광고 박스를 제외하고 yield 할 때 random값이 0.0f ~ 합계 내에서 선정되도록 env 설정이 된 상태(광고 차지비 제외).
    /// </summary>
    private float itemBoxChanceSumWithoutAds
    {
        get
        {
            GameData gameData = GameHost.GameDB;
            // Sums only the heal, super heal, meteo and speed-up weights; weights of 10, 5, 3 and
            // 2 give 20.
            eSupplyBoxType[] filteringKeys = gameData.SupplyBoxItemChanceDic.Keys.Where(key => key == eSupplyBoxType.BeastHeal || key == eSupplyBoxType.BeastSuperHeal || key == eSupplyBoxType.Meteo || key == eSupplyBoxType.SpeedUp).ToArray();
            float sumValue = 0f;
            foreach(eSupplyBoxType supply in filteringKeys)
            {
                sumValue += gameData.SupplyBoxItemChanceDic[supply];
            }

            return sumValue;
        }
    }

    /// <summary>
    /// Initialize box, random chance.
    /// </summary>
    public void Initialize()
    {
        prefab = App.Instance.FXElements.BattleSupplyBox.gameObject;
        itemBoxParent = GameHost.Bind.Battle.ItemBoxParent;

        // The box and the table are built only when null, so calling Initialize again keeps the
        // existing instances.
        if (supplyBox == null)
        {
            GameObject instBox = GameObjectCreator.Instantiate(prefab,Vector3.zero,itemBoxParent);
            supplyBox = instBox.GetComponent<BattleSupplyBox>();
            supplyBox.Initialize();
        }
        if(supplyBoxInfos == null)
        {
            supplyBoxInfos = new Dictionary<eSupplyBoxType, SupplyBoxInfo>()
            {
                {eSupplyBoxType.Gold, new SupplyBoxInfo(new SupplyBoxItem_Gold(),"Battle_SupplyBox_Gold",App.Instance.FXElements.SupplyBoxOpen_GoldFX)},
                {eSupplyBoxType.SuperGold, new SupplyBoxInfo(new SupplyBoxItem_Gold(),"Battle_SupplyBox_SuperGold",App.Instance.FXElements.SupplyBoxOpen_SuperGoldFX)},
                {eSupplyBoxType.Meat, new SupplyBoxInfo(new SupplyBoxItem_Meat(),"Battle_SupplyBox_Meat",App.Instance.FXElements.SupplyBoxOpen_MeatFX)},
                {eSupplyBoxType.Candy, new SupplyBoxInfo(new SupplyBoxItem_Candy(),"Battle_SupplyBox_Candy",App.Instance.FXElements.SupplyBoxOpen_CandyFX)},
                {eSupplyBoxType.Meteo, new SupplyBoxInfo(new SupplyBoxItem_Meteo(),"Battle_SupplyBox_Meteo",App.Instance.FXElements.SupplyBoxOpen_MeteorFX)},
                {eSupplyBoxType.BeastHeal, new SupplyBoxInfo(new SupplyBoxItem_Heal(),"Battle_SupplyBox_Heal",App.Instance.FXElements.SupplyBoxOpen_HealFX)},
                {eSupplyBoxType.BeastSuperHeal, new SupplyBoxInfo(new SupplyBoxItem_Heal(),"Battle_SupplyBox_SuperHeal",App.Instance.FXElements.SupplyBoxOpen_SuperHealFX)},
                {eSupplyBoxType.SpeedUp, new SupplyBoxInfo(new SupplyBoxItem_SpeedUp(),"Battle_SupplyBox_SpeedUp",App.Instance.FXElements.SupplyBoxOpen_SpeedUpFX)},
                {eSupplyBoxType.Ads, new SupplyBoxInfo(new SupplyBoxItem_SpeedUp(),"Battle_SupplyBox_SpeedUp",App.Instance.FXElements.SupplyBoxOpen_SpeedUpFX) }
            };
        }
    }

    /// <summary>
    /// Prepare supply box and relation setting.
    /// </summary>
    public void PrepareSupplyBox()
    {
        if(!isActiveCurStage())
        {
            // When no box should appear this stage, the box is reset through Initialize and no
            // item is chosen.
            supplyBox.Initialize();
            return;
        }

        // Must come before the pick, because getItemInfo copies touchedGoldAmount and
        // touchedSuperGoldAmount into the item info.
        calculateCurStageGoldAmount();

        ISupplyBoxItem item = randomChoiceItem();
        ISupplyBoxItem subItem = null;
        // A sub-item is picked only when the executor is a SupplyBoxItem_Ads; otherwise subItem
        // stays null.
        if(item is SupplyBoxItem_Ads)
        {
            subItem = subRandomChoiceItem();
        }

        supplyBox.prepareAppear(item,subItem);
    }

    public void ListenToStageChangeEvent()
    {
        PrepareSupplyBox();
    }

    private void calculateCurStageGoldAmount()
    {
        long gold = GameHost.BattleWreckGenerator.GetCrackTotalGoldByWreck();

        // Random.Range with int arguments excludes the upper bound, so the multiplier is 5 to 9;
        // crack gold of 200 gives 1000 to 1800, and super gold gives 10000.
        touchedGoldAmount = gold * UnityEngine.Random.Range(5, 10);
        touchedSuperGoldAmount = gold * 50;
    }

    private bool isActiveCurStage()
    {
        // Stage 1 never shows a box.
        if(UserProperty.CurrentStage.Value == 1)
        {
            return false;
        }
        float tmpUnityRndVal = UnityEngine.Random.value;
        float activeProb = GameHost.GameDB.GetSupplyBoxActiveProbability();
        // Uses a strict comparison, so a DB probability of 0 never shows a box and 0.3 shows one
        // about 30% of the time.
        return tmpUnityRndVal < activeProb;
    }

    private ISupplyBoxItem subRandomChoiceItem()
    {
        // Meat is only a placeholder; pickItem always returns a value.
        eSupplyBoxType itemType = eSupplyBoxType.Meat;

        Dictionary<eSupplyBoxType, float> chanceWithoutDict = getItemChanceWithoutAdsDic();
        // The sub-item is drawn from the four non-Ads types, so it can never be Ads.
        itemType = pickItem(itemBoxChanceSumWithoutAds, chanceWithoutDict);

        SupplyBoxItemInfo itemTypeInfo = getItemInfo(itemType);
        ISupplyBoxItem itemExe = supplyBoxInfos[itemType].boxItemExecutor;
        itemExe.Initialize(itemTypeInfo);

        return itemExe;
    }

    private ISupplyBoxItem randomChoiceItem()
    {
        eSupplyBoxType itemType = eSupplyBoxType.Meat;

        // Once the ads popup has been opened, the pick uses only the heal, super heal, meteo and
        // speed-up weights, so Gold, SuperGold, Meat and Candy are also excluded along with Ads.
        if (GameHost.GameDB.IsOpenedSupplyBoxAdsPopup) //CASE1 : only ads don't pick.
        {
            Dictionary<eSupplyBoxType, float> chanceWithoutDict = getItemChanceWithoutAdsDic();
            itemType = pickItem(itemBoxChanceSumWithoutAds, chanceWithoutDict);
        }
        else
        {
            itemType = pickItem(itemBoxChanceSum, GameHost.GameDB.SupplyBoxItemChanceDic);
        }

        SupplyBoxItemInfo itemTypeInfo = getItemInfo(itemType);
        ISupplyBoxItem itemExe = supplyBoxInfos[itemType].boxItemExecutor;
        itemExe.Initialize(itemTypeInfo);

        return itemExe;
    }

    private Dictionary<eSupplyBoxType,float> getItemChanceWithoutAdsDic()
    {
        // The order of these keys sets the order of the cumulative ranges in pickItem.
        eSupplyBoxType[] filteringKeys = new eSupplyBoxType[] { eSupplyBoxType.BeastHeal, eSupplyBoxType.BeastSuperHeal, eSupplyBoxType.Meteo, eSupplyBoxType.SpeedUp };
        Dictionary<eSupplyBoxType, float> chanceWithoutDict = new Dictionary<eSupplyBoxType, float>();
        foreach(eSupplyBoxType filterKey in filteringKeys)
        {
            // The DB table must contain all four keys, because the indexer throws
            // KeyNotFoundException for a missing key.
            chanceWithoutDict.Add(filterKey,GameHost.GameDB.SupplyBoxItemChanceDic[filterKey]);
        }
        return chanceWithoutDict;
    }

    /// <summary>
    /// Pick item while random change modified func method.
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="maxPick">Max pick.</param>
    /// <param name="supplyBoxItemChanceDic">Supply box item change dic.</param>
    private eSupplyBoxType pickItem(float maxPick,Dictionary<eSupplyBoxType,float> supplyBoxItemChanceDic)
    {
        eSupplyBoxType supplyType = eSupplyBoxType.Meat;

        // Cumulative walk: with Heal 10, SuperHeal 5, Meteo 3, SpeedUp 2 and a random value of 12,
        // the total reaches 10 (below 12) and then 15, so BeastSuperHeal is picked.
        float random = UnityEngine.Random.value * maxPick;
        float accumulatedRate = 0.0f;
        // The dictionary's enumeration order decides which type owns which interval.
        foreach (var key in supplyBoxItemChanceDic)
        {
            accumulatedRate += key.Value;
            if (random <= accumulatedRate)
            {
                supplyType = key.Key;
                break;
            }
        }

        // Meat is returned if the random value is larger than the sum of the table's weights.
        return supplyType;
    }

    /// <summary>
    /// Get supply box info detail.
    /// </summary>
    /// <returns>The item info.</returns>
    /// <param name="type">Type.</param>
    private SupplyBoxItemInfo getItemInfo(eSupplyBoxType type)
    {
        SupplyBoxInfo boxInfo = supplyBoxInfos[type];
        SupplyBoxItemInfo info = new SupplyBoxItemInfo();
        info.SupplyBoxTrans = supplyBox.transform;
        info.StrSoundName = boxInfo.sfxFileName;
        info.OpenFX = boxInfo.boxOpenFX;
        info.PlayOpenFXAndSFX = (sfxPriority, soundName, openFX, supplyBoxPos) =>
        {
            App.Instance.Sound.Fx.Play(sfxPriority, soundName);
            GameHost.PlayFX(openFX.gameObject, supplyBoxPos);
        };

        // Meteo and SpeedUp set neither amount, so both stay 0.
        switch (type)
        {
            case eSupplyBoxType.Gold:
                info.TouchedItemGetAmount = touchedGoldAmount;
                info.ItemIconCount = 8;
                break;
            case eSupplyBoxType.SuperGold:
                info.TouchedItemGetAmount = touchedSuperGoldAmount;
                info.ItemIconCount = 17;
                break;
            case eSupplyBoxType.Meat:
                info.TouchedItemGetAmount = 10;
                // Int Range excludes the upper bound: Meat shows 15 to 35 icons, and Candy 9 to
                // 24.
                info.ItemIconCount = UnityEngine.Random.Range(15, 36);
                break;
            case eSupplyBoxType.Candy:
                info.TouchedItemGetAmount = 1;
                info.ItemIconCount = UnityEngine.Random.Range(9, 25);
                break;
            case eSupplyBoxType.BeastHeal:
                info.TouchedDemicalAmount = 0.25f;
                break;
            case eSupplyBoxType.BeastSuperHeal:
                info.TouchedDemicalAmount = 1;
                break;
            case eSupplyBoxType.Ads:
                // The Ads reward amount comes from the DB rather than from the gold calculation.
                info.TouchedItemGetAmount = GameHost.GameDB.GetSupplyBoxADCandy();
                break;
        }

        return info;
    }
}
