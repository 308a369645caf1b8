/*
 * Base row for a lobby create function, and a base for rows that override parts of it. SetItemType
 * must come first, and InitializeStrings caches LobbyRuler, which ReloadLevelInfo needs for Space.
 * ReloadInfo fills the level, value, next-level gain and candy cost. A click sends the level-up
 * request, then ReloadLevelInfo refreshes the lobby UI tied to that type.
 */
using System;
using UniRx;
using UnityEngine;

public class UILevelCreateItem : UILevelItem
{
    public UIStringController ItemDescript;
    public UIStringController StatusName;
    public UIStringController StatusValue;

    eLobbyStatus ItemType;
    private LobbyRuler LobbyRuler;

    #region Util

    public virtual void ReloadInfo()
    {
        GameData DB = GameHost.GameDB;
        // Starts at Int32.MaxValue, so at max level SetButtonStateCandy gets that value instead of
        // a real cost.
        long cost = Int32.MaxValue;

        int level = UserProperty.LobbyFuncLevel[ItemType].Value;
        Level.text = level.ToString();

        double raw_value = DB.GetLobbyStatusRawValue(ItemType, level);
        StatusValue.Value = raw_value;

        if (DB.IsLobbyStatusMaxLevel(ItemType))
        {
            LevelUp.enabled = false;
            MaxLevelMask.SetActive(true);
        }
        else
        {
            LevelUp.enabled = true;
            MaxLevelMask.SetActive(false);
            cost = DB.GetLobbyStatusLevelUpCost(ItemType);
            // "#,##0" prints 12345 as "12,345" and 0 as "0".
            Cost.text = string.Format("{0:#,##0}", cost);

            double next_raw_value = DB.GetLobbyStatusRawValue(ItemType, level + 1);
            // Math.Abs keeps a decreasing stat positive; a value going from 10 to 8 shows 2.
            Next.Value = Math.Abs(next_raw_value - raw_value);
        }

        SetButtonStateCandy(cost);
    }

    public virtual void SetItemType(eLobbyStatus type)
    {
        ItemType = type;
        Icon.sprite = App.Instance.UIElements.CreateIconDic[type];
    }

    public virtual void InitializeStrings()
    {
        LobbyRuler = GameHost.LobbyRuler;

        //일시적 코드
        bool tempCode = false;
        // At level 0, AutoCreate and AutoUnion use fixed string ids instead of GameData lookups.
        // ReloadLevelInfo calls this method again at level 1 to switch to the regular strings.
        if (UserProperty.LobbyFuncLevel[ItemType].Value == 0)
        {
            if (ItemType == eLobbyStatus.AutoCreate)
            {
                tempCode = true;
                ItemName.ChangeStringID(50300045);
                ItemDescript.ChangeStringID(50300046);
                Next.ChangeStringID(50300047);
            }
            else if (ItemType == eLobbyStatus.AutoUnion)
            {
                tempCode = true;
                ItemName.ChangeStringID(50300055);
                ItemDescript.ChangeStringID(50300056);
                Next.ChangeStringID(50300057);
            }
        }

        if (tempCode == false)
        {
            int id = GameData.GetStringIDLobbyFuncItemName(ItemType);
            ItemName.ChangeStringID(id);

            id = GameData.GetStringIDLobbyFuncDescript(ItemType);
            ItemDescript.ChangeStringID(id);

            id = GameData.GetStringIDLobbyFuncNext(ItemType);
            Next.ChangeStringID(id);
        }

        // The status name and unit are set in both cases.
        int statusNameId = GameData.GetStringIDLobbyFuncValueName(ItemType);
        StatusName.ChangeStringID(statusNameId);
        int statusValueId = GameData.GetStringIDLobbyFuncValueUnit(ItemType);
        StatusValue.ChangeStringID(statusValueId);
    }

    public virtual void InitializeButton()
    {
        LevelUp.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            UserProperty.RequestCreateLevelUp(ItemType);
            RequestLevelUpHaptic();
            ReloadLevelInfo();
            RunLevelUpFX();
        });
    }

    protected virtual void ReloadLevelInfo()
    {
        switch (ItemType)
        {
            case eLobbyStatus.Space:
                LobbyRuler.RefreshBeastCountUI();
                break;
            case eLobbyStatus.CreatorTime:
                GameHost.Bind.Lobby.BeastCreator.ReloadCreateTimeInfo();
                break;
            case eLobbyStatus.CreatorMaxCount:
                GameHost.Bind.Lobby.BeastCreator.ReloadMaxStackInfo();
                break;
            case eLobbyStatus.AutoCreate:
                // When the level reads 1 after the request, auto-creation starts and the row
                // refreshes its text and values.
                if (UserProperty.LobbyFuncLevel[ItemType].Value == 1)
                {
                    GameHost.Bind.Lobby.AutoCreator.StartAuto();
                    InitializeStrings();
                    ReloadInfo();
                }
                break;
            case eLobbyStatus.AutoUnion:
                if (UserProperty.LobbyFuncLevel[ItemType].Value == 1)
                {
                    GameHost.Bind.Lobby.AutoUnion.StartAuto();
                    InitializeStrings();
                    ReloadInfo();
                }
                break;
            // UnionUpgradeChance, and any type not listed, needs no extra refresh.
            case eLobbyStatus.UnionUpgradeChance:
                break;
        }
    }

    #endregion Util

}
