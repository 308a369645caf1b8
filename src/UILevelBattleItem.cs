/*
 * Shows one battle function in the lobby level list, using the create-item layout. SetItemType
 * must run before InitializeStrings and ReloadInfo, because both read BattleItemType. ReloadInfo
 * reads the level from UserProperty.BattleFuncLevel and the values and cost from GameData, then
 * fills the current value, the gain at the next level and the cost. The cost is shown in candy or
 * gold depending on IsCandy. A click sends the level-up request, then plays haptics and FX; the
 * empty ReloadLevelInfo override skips the base class's lobby refreshes.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UILevelBattleItem : UILevelCreateItem
{
    #region Public & Private

    public UIBeastLevelUPEventTrigger HoldLevelUp;
    public Image CostIcon;

    protected eBattleItem BattleItemType;

    #endregion Public & Private

    #region Util

    public override void ReloadInfo()
    {
        GameData DB = GameHost.GameDB;
        int level = UserProperty.BattleFuncLevel[BattleItemType].Value;
        Level.text = level.ToString();
        
        double raw_value = DB.GetBattleItemRawValue(BattleItemType, level);
        
        // GoldSupportPowerA and GoldSupportPowerC are shown raw, and every other type is scaled by
        // 100, so a raw 0.05 displays as 5.
        if (BattleItemType == eBattleItem.GoldSupportPowerA || BattleItemType == eBattleItem.GoldSupportPowerC)
        {
            StatusValue.Value = raw_value;
        }
		else
        {
            StatusValue.Value = raw_value * 100;
        }
        

        if (DB.IsBattleItemMaxLevel(BattleItemType))
        {
            LevelUp.enabled = false;
            MaxLevelMask.SetActive(true);
            // Clears the hold state so a held level-up stops once the item is at max level.
            HoldLevelUp.IsButtonHold = false;
        }
        else
        {
            double cost = DB.GetBattleItemLevelUpCost(BattleItemType);
            LevelUp.enabled = true;
            MaxLevelMask.SetActive(false);
            double next_raw_value = DB.GetBattleItemRawValue(BattleItemType, level + 1);

            if (BattleItemType == eBattleItem.GoldSupportPowerA || BattleItemType == eBattleItem.GoldSupportPowerC)
            {
                Next.Value = next_raw_value - raw_value;
            }
            else
            {
                Next.Value = (next_raw_value - raw_value) * 100;
            }

            if (IsCandy)
            {
                // Convert.ToInt64 rounds to the nearest whole value. With the "#,###" pattern, a
                // cost of 0 prints as an empty string.
                Int64 costValue = Convert.ToInt64(cost);
                Cost.text = string.Format("{0:#,###}", costValue);
                SetButtonStateCandy(costValue);
            }
            else
            {
                string costValue = App.Instance.Lang.Gold(cost);
                Cost.text = costValue;
                SetButtonStateGold(cost);
            }
        }
    }

    public void SetItemType(eBattleItem type)
    {
        BattleItemType = type;
        Icon.sprite = App.Instance.UIElements.BattleIconDic[type];
    }

    public void DeleteHoldLevelUp()
    {
        // Removes the hold-to-repeat trigger, its gauge and the component itself, leaving only the
        // plain click. Unity applies Destroy at the end of the frame.
        Destroy(HoldLevelUp.GetComponent<EventTrigger>());
        Destroy(HoldLevelUp.HoldGauge.gameObject);
        Destroy(HoldLevelUp);
    }

    public override void InitializeStrings()
    {
        int id = GameData.GetStringIDBattleFuncItemName(BattleItemType);
        ItemName.ChangeStringID(id);

        id = GameData.GetStringIDBattleFuncDescript(BattleItemType);
        ItemDescript.ChangeStringID(id);

        id = GameData.GetStringIDBattleFuncValueName(BattleItemType);
        StatusName.ChangeStringID(id);

        id = GameData.GetStringIDBattleFuncValueUnit(BattleItemType);
        StatusValue.ChangeStringID(id);

        id = GameData.GetStringIDBattleFuncNext(BattleItemType);
        Next.ChangeStringID(id);

        // These two types also get ShortValue, matching their unscaled display in ReloadInfo.
        if (BattleItemType == eBattleItem.GoldSupportPowerA || BattleItemType == eBattleItem.GoldSupportPowerC)
        {
            Next.ShortValue = true;
            StatusValue.ShortValue = true;
        }
    }

    public override void InitializeButton()
    {
        // First().Repeat() turns each click into a fresh one-shot subscription, so the handler
        // runs once per click.
        LevelUp.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            UserProperty.RequestBattleLevelUp(BattleItemType);
            RequestLevelUpHaptic();
            ReloadLevelInfo();
            RunLevelUpFX();
        });
    }

    #endregion Util

    /// <summary>
    /// Left empty so a battle level-up does not run the base class switch over lobby status types.
    /// </summary>
    protected override void ReloadLevelInfo()
    {
    }

}
