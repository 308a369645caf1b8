/*
 * Builds the battle upgrade list from one candy item template placed in the scene. A gold template
 * is first made from it with gold cost sprite and colour, and each eBattleItem then gets its own
 * copy from the gold or candy template according to its group. Type, strings and button are set in
 * a second pass, after all items exist. The templates are hidden, and ReloadInfo shows only items
 * whose activation level the account has reached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILevelBattle
{
    public Dictionary<eBattleItem, UILevelBattleItem> ItemDic = new Dictionary<eBattleItem, UILevelBattleItem>();

	public void Initialize()
    {
        var objCandy = GameHost.Bind.Lobby.LevelBattleItemCandy.gameObject;

        var broGold = GameObjectCreator.MakeBro(objCandy);
        var gold = broGold.GetComponent<UILevelBattleItem>();
        gold.CostIcon.sprite = GameHost.Bind.GoldSprite;
        gold.Cost.color = GameHost.Bind.GoldColor;

        var item = objCandy.GetComponent<UILevelBattleItem>();
        // Set on the candy template before its item copies are made from it.
        item.HoldLevelUp.IsAccelType = true;
        
        foreach (eBattleItem type in System.Enum.GetValues(typeof(eBattleItem)))
        {
            GameObject parent = null;
            bool isCandy = false;
            switch (type)
            {
                case eBattleItem.GoldPower:
                case eBattleItem.GoldCriChance:
                case eBattleItem.GoldCriRatio:
                case eBattleItem.GoldLootRatio:
                case eBattleItem.GoldSupportPowerA:
                case eBattleItem.GoldSupportPowerB:
                case eBattleItem.GoldSupportPowerC:
                    parent = broGold;
                    isCandy = false;
                    break;

                case eBattleItem.CandyRecoveryBattle:
                case eBattleItem.CandyRecoveryLobby:
                case eBattleItem.CandyPower:
                case eBattleItem.CandyCriChance:
                case eBattleItem.CandyCriRatio:
                case eBattleItem.CandyLootRatio:
                    parent = objCandy;
                    isCandy = true;
                    break;

                // Enum values not listed here keep a null parent and are treated as non-candy.
                default:
                    break;
            }

            var bro = GameObjectCreator.MakeBro(parent);
            bro.name = type.ToString();
            var comp = bro.GetComponent<UILevelBattleItem>();
            comp.IsCandy = isCandy;
            ItemDic.Add(type, comp);
        }

        foreach (var pair in ItemDic)
        {
            pair.Value.SetItemType(pair.Key);
            pair.Value.InitializeStrings();
            pair.Value.InitializeButton();
        }

        // Only the templates are hidden; the copies keep their own active state, which ReloadInfo
        // sets.
        objCandy.SetActive(false);
        broGold.SetActive(false);

        ReloadInfo();
    }

    public void ReloadInfo()
    {
        var activeDic = GameHost.GameDB.BattleFuncActiveDic;
        int accountLevel = UserProperty.AccountLevel.Value;

        foreach (var pair in ItemDic)
        {
            // Every eBattleItem needs an activation level in BattleFuncActiveDic; for example, an
            // item needing level 10 stays hidden at account level 9.
            if (accountLevel >= activeDic[pair.Key])
            {
                pair.Value.gameObject.SetActive(true);
                pair.Value.ReloadInfo();
            }
            else
            {
                pair.Value.gameObject.SetActive(false);
            }
        }
    }
}
