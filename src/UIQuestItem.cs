/*
 * One quest row. Initialize sets the icon, name, help button and reward look, then checks the
 * current goal. It either marks the quest finished, or wires the reward button and subscribes
 * ReloadInfo to the event that changes this quest's counter. ReloadInfo fills the text and slider
 * from the current goal and progress, and enables the reward button once progress reaches the
 * goal. A negative goal makes SetQuestComplete grey the row, cancel the subscription and move the
 * row last.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIQuestItem : UIRewardItem
{
    public Image Icon;
    public Text ProceedText;
    public Slider Progress;
    public GameObject HelpButton;
    public GameObject NoQuestMask;
    public GameObject EmphasisObj;
    public Image RewardIcon;

    /// <summary>
    /// The canceler starts as a no-op, so SetQuestComplete can call it even when nothing was
    /// subscribed.
    /// </summary>
    private Action canceler = () => { };

    public bool IsCandy { get; set; }

    public eQuest Type { get; set; }

    public bool IsActiveQuest { get; set; }

    public bool IsQuestCompleted { get; set; }

    /// <summary>
    /// Holds the goal read by the last ReloadInfo; the reward click handler checks it.
    /// </summary>
    private int cachedGoal { get; set; }

    public void Initialize(eQuest q)
    {
        Type = q;

        var element = App.Instance.UIElements;
        Icon.sprite = element.QuestIconDic[Type];
        Name.ChangeStringID((int)Type);

        //초월게이트 - 헬프버튼
        if (Type == eQuest.BeastSpace)
        {
            HelpButton.AddComponent<UIQuestHelpBeastSpace>();
            HelpButton.SetActive(true);
        }
        else
        {
            HelpButton.SetActive(false);
        }

        // Meat-reward rows swap the reward icon and text color here; SetEnableButton also tints
        // their button.
        if (!IsCandy)
        {
            RewardIcon.sprite = element.MeatIcon;
            Reward.color = GameHost.Bind.MeatColor;
        }

        IsQuestCompleted = false;
        GameData gameDB = GameHost.GameDB;
        QuestValueDB qldb = gameDB.GetQuestLevelValue(Type);
        // Mathf.RoundToInt rounds halves to the even integer. For example, 2.5 gives 2 and 3.5
        // gives 4.
        int goal = Mathf.RoundToInt( (float)qldb.Factor );
		if ( goal < 0 )
		{
            SetQuestComplete();
            return;
        }

        // The notices are cleared before the reloads. UIQuestItem.ReloadInfo sets them again for
        // any active quest that is still finished.
        GetButton.onClick.AddListener(() =>
        {
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_GetReward");
            UserProperty.RequestGetQuestReward(Type);
            GameHost.Bind.Lobby.RewardNoticeQuest.SetActive(false);
            GameHost.Bind.Lobby.RewardNoticeMain.SetActive(false);
            GameHost.LobbyRuler.QuestMaster.ReloadInfo();
            GameHost.LobbyRuler.BookBeast.ReloadInfo();
            // 수량 정보가 있을때만
            if (cachedGoal > 0)
            {
                EmphasisObj.SetActive(true);
            }
        });

        // Each quest type listens to the one event that changes its counter. The returned action
        // unsubscribes, and SetQuestComplete calls it.
        switch (Type)
        {
            case eQuest.NewBeast:
                canceler = UINewBeastWindow.OnCloseWindow.Subscribe(ReloadInfo);
                break;
            case eQuest.AccountLevel:
                canceler = UILevelAccountWindow.OnCloseWindow.Subscribe(ReloadInfo);
                break;
            case eQuest.Stage:
                canceler = GameHost.OnUpdateMaxClearStageBroadcaster.Subscribe(ReloadInfo);
                break;
            case eQuest.NewMutant:
                canceler = LobbyRuler.OnMutantBroadcaster.Subscribe(id => { ReloadInfo(); });
                break;
            case eQuest.UseSupport:
                canceler = GameHost.Bind.Battle.UISupportFires.OnClickSupportFire.Subscribe(ReloadInfo);
                break;
            case eQuest.CreateBeast:
                canceler = UIBeastCreator.OnSummonBeast.Subscribe(ReloadInfo);
                break;
            case eQuest.UnionBeast:
                canceler = LobbyRuler.OnUnionBroadcaster.Subscribe(id => { ReloadInfo(); });
                break;
            case eQuest.EquipFind:
                canceler = UIEquip.OnEquipLootBroadcaster.Subscribe(ReloadInfo);
                break;
            case eQuest.EquipCook:
                canceler = UIEquip.OnEquipCookBroadcaster.Subscribe(ReloadInfo);
                break;
            case eQuest.InventProgress:
                canceler = UILevelInvent.OnClickInventBroadcaster.Subscribe(ReloadInfo);
                break;
            case eQuest.SumBeastLevel:
                canceler = LobbyRuler.OnBeastLevelUpBroadcaster.Subscribe(id => { ReloadInfo(); });
                break;
            case eQuest.BeastSpace:
                // Only Space upgrades move the BeastSpace counter.
                canceler = UILevelCreate.OnLevelUpCreateBroadcaster.Subscribe(type => {
                    if (type == eLobbyStatus.Space) ReloadInfo();
                });
                break;
        }

        // Emphasis starts hidden; UIQuest.ReloadInfo and SetEnableButton turn it on.
        EmphasisObj.SetActive(false);
    }

    public void ReloadInfo()
    {
        // Finished quests show " -" as the name value and skip every other update.
        if (IsQuestCompleted)
        {
            Name.SetTextValue(" -");
            return;
        }

        GameData gameDB = GameHost.GameDB;
        QuestValueDB qldb = gameDB.GetQuestLevelValue(Type);
        int goal = Mathf.RoundToInt( (float)qldb.Factor );

        cachedGoal = goal;

		if ( goal < 0 )
		{
            SetQuestComplete();
            return;
        }

        NoQuestMask.SetActive(false);
        int proceed = GetQuestValue(Type);
        if (Type == eQuest.InventProgress)
        {
            // Invent progress is counted in tenths of a percent, so the goal is shown scaled by
            // 0.1. For example, 455 becomes 45.5.
            Name.Value = goal * 0.1;
        }
        else
        {
            Name.Value = goal;
        }

        // Both values are cast to float before dividing, so 3 of 4 gives 0.75 rather than integer
        // 0.
        float progress = (float)proceed / (float)goal;
        Progress.value = progress;
        Reward.text = qldb.Reward.ToString();
        if (Type == eQuest.InventProgress)
        {
            // For example, proceed 123 and goal 500 give "12.3 % / 50.0 %".
            ProceedText.text = string.Format("{0:##0.0} % / {1:#0.0} %", proceed * 0.1f, goal * 0.1f);
        }
        else
        {
            ProceedText.text = string.Format("{0} / {1}", proceed, goal);
        }

        // Reached goals move the row to the top. The notices light only for active quests, and
        // only once the account reaches the reward tab unlock level.
        if (progress >= 1)
        {
            SetEnableButton();
            int reqAccountLevel = GameHost.GameDB.RewardTabUnlockLevel;
            if (IsActiveQuest)
                if(UserProperty.AccountLevel.Value >= reqAccountLevel)
                {
                    GameHost.Bind.Lobby.RewardNoticeQuest.SetActive(true);
                    GameHost.Bind.Lobby.RewardNoticeMain.SetActive(true);
                }

            transform.SetAsFirstSibling();
            return;
        }

        SetDisableButton();
    }

    public override void SetEnableButton()
    {
        base.SetEnableButton();

        if (!IsCandy)
            GetButton.image.color = GameHost.Bind.BaseEnableColorMeat;

        EmphasisObj.SetActive(true);
    }

    /// <summary>
    /// Returns -1 for any type the switch does not handle.
    /// </summary>
    private int GetQuestValue(eQuest type)
    {
        switch (type)
        {
            case eQuest.NewBeast:
                return GetQuestKnownBeastCount();
            case eQuest.AccountLevel:
                return UserProperty.AccountLevel.Value;
            case eQuest.Stage:
                return GetQuestMaxClearedStage();
            case eQuest.NewMutant:
                return UserProperty.GetQuestKnownMutantCount();
            case eQuest.UseSupport:
                return UserProperty.UseSupportFireCount.Value;
            case eQuest.CreateBeast:
                return GetULongValueToInt(UserProperty.BeastSummonCount.Value);
            case eQuest.UnionBeast:
                return GetULongValueToInt(UserProperty.BeastUnionCount.Value);
            case eQuest.EquipFind:
                return GetULongValueToInt(UserProperty.EquipLootCount.Value);
            case eQuest.EquipCook:
                return GetULongValueToInt(UserProperty.EquipCookCount.Value);
            case eQuest.InventProgress:
                return GetInventProgress();
            case eQuest.SumBeastLevel:
                return UserProperty.GetSumBeastLevel();
            case eQuest.BeastSpace:
                return GameHost.GameDB.LobbySpace;
        }

        return -1;
    }

    private static int GetQuestKnownBeastCount()
    {
        var knownDic = UserProperty.BeastKnownDic;
        return knownDic.Count(pair => pair.Value);
    }

    private static int GetQuestMaxClearedStage()
    {
        long value = UserProperty.MaxClearStage.Value;
        // Values at or above int.MaxValue are capped rather than wrapped by the cast.
        if (value >= int.MaxValue) return int.MaxValue;
        return (int) value;
    }

    /// <summary>
    /// Caps instead of wrapping. For example, 3000000000 gives 2147483647.
    /// </summary>
    private static int GetULongValueToInt(ulong val)
    {
        if (val >= int.MaxValue)
            return int.MaxValue;
        return (int)val;
    }

    private static int GetInventProgress()
    {
        // Scaled by 1000 and rounded. For example, 0.4567 gives 457, which ReloadInfo shows as
        // 45.7 %.
        float progress = GameHost.GameDB.GetInventProgress() * 1000f;
        return Mathf.RoundToInt(progress);
    }

    private void SetQuestComplete()
    {
        Progress.value = 1.0f;
        ProceedText.text = "- / -";
        NoQuestMask.SetActive(true);
        SetDisableButton();
        canceler();
        IsQuestCompleted = true;
        // Finished quests sink to the bottom of the list.
        transform.SetAsLastSibling();
    }
}
