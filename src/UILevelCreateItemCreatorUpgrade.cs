/*
 * Row that raises which beast the creator can make, always as the CreatorUpgrade type whatever
 * type is passed. ReloadInfo shows the max beast for the current level and the next one. It locks
 * the row once that beast id reaches UserProperty.BeastKnownMaxID. A click requests the level-up
 * and refreshes the creator selector and tutorial.
 */
using UniRx;
using UnityEngine;

public class UILevelCreateItemCreatorUpgrade : UILevelCreateItem
{
    public UIStringController MaxBeastName;
    public GameObject DeactiveMask;

    eLobbyStatus TypeValue;

    public override void ReloadInfo()
    {
        GameData DB = GameHost.GameDB;

        long cost = DB.GetLobbyStatusLevelUpCost(TypeValue);
        int level = UserProperty.LobbyFuncLevel[TypeValue].Value;
        Level.text = level.ToString();

        Cost.text = string.Format("{0:#,###}", cost);

        int maxBeastID = GetMaxBeastID(level);
        MaxBeastName.ChangeStringID(maxBeastID);
        // Once the current max beast id is at or above the known max, DeactiveMask covers the row
        // and the button is disabled.
        if (maxBeastID >= UserProperty.BeastKnownMaxID)
        {
            DeactiveMask.SetActive(true);
            LevelUp.enabled = false;
        }
        else
        {
            DeactiveMask.SetActive(false);

            if (DB.IsLobbyStatusMaxLevel(TypeValue))
            {
                LevelUp.enabled = false;
                MaxLevelMask.SetActive(true);
            }
            else
            {
                LevelUp.enabled = true;
                MaxLevelMask.SetActive(false);
                int nextLv = level + 1;
                int maxNextBeastID = GetMaxBeastID(nextLv);
                Next.ChangeStringID(maxNextBeastID);
            }
        }

        // The real cost is passed only when the button is enabled; otherwise int.MaxValue.
        SetButtonStateCandy(LevelUp.enabled ? cost : int.MaxValue);
    }

    public override void InitializeButton()
    {
        LevelUp.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            // Unlike the base class, this click plays no haptic.
            UserProperty.RequestCreateLevelUp(TypeValue);
            ReloadLevelInfo();
            RunLevelUpFX();

            UserProperty.ActiveCreatorUpgrade = true;
            GameHost.Bind.Lobby.TutorialCreatorSelector.ShowTutorial();
            GameHost.Bind.Lobby.BeastCreateSelector.SetShowSelector();
            GameHost.Bind.Lobby.BeastCreateSelector.SetUpgradeIcon();
        });
    }

    public override void SetItemType(eLobbyStatus type)
    {
        // The argument is ignored.
        TypeValue = eLobbyStatus.CreatorUpgrade;
        Icon.sprite = App.Instance.UIElements.CreateIconDic[TypeValue];
    }

    public override void InitializeStrings()
    {
        var DB = GameHost.GameDB;
        int nextLv = UserProperty.LobbyFuncLevel[TypeValue].Value + 1;
        // Only this path checks that the next level exists. GetMaxBeastID in ReloadInfo indexes
        // CreatorUpgradeDic without a check.
        if (DB.CreatorUpgradeDic.ContainsKey(nextLv))
        {
            int maxNextBeastID = GetMaxBeastID(nextLv);
            Next.ChangeStringID(maxNextBeastID);
        }
    }

    int GetMaxBeastID(int lv)
    {
        var DB = GameHost.GameDB;
        // A table BeastID of 5 gives 50 + DefaultNewBeastID.
        return DB.CreatorUpgradeDic[lv].BeastID * 10 + DB.DefaultNewBeastID;
    }

    /// <summary>
    /// Empty so the base class switch does not run for this type.
    /// </summary>
    protected override void ReloadLevelInfo()
    {
        
    }
}
