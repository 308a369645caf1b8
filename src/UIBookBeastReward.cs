/*
 * Reward button for a pair of book beasts. It appears only when both beasts of the pair are known
 * and the reward is unpaid. Clicking it pays candy, records the payment and refreshes the book and
 * quests, and that refresh then hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBookBeastReward : UIRewardItem
{
    public GameObject EmphasisFX;
    public Transform SetParent;
    public Transform CandidMaster;

    public void Initialize(int id)
    {
        var reward = GameHost.GameDB.BeastSetReward[id];
        // The custom format adds group separators, so 12345 becomes "12,345"; a zero amount
        // formats as an empty string.
        Reward.text = string.Format("{0:#,###}", reward);

        GetButton.onClick.AddListener(() =>
        {
            UserProperty.Candy.Value += GameHost.GameDB.BeastSetReward[id];
            UserProperty.BeastBookRewardPayRecord[id] = true;
            // The notice badges are switched off only here; ReloadInfo turns them on but never
            // off.
            GameHost.Bind.Lobby.RewardNoticeBook.SetActive(false);
            GameHost.Bind.Lobby.RewardNoticeMain.SetActive(false);

            GameHost.LobbyRuler.BookBeast.ReloadInfo();
            GameHost.LobbyRuler.QuestMaster.ReloadInfo();

            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_GetReward");
        });
    }

    public void ReloadInfo(int id)
    {
        if (UserProperty.BeastBookRewardPayRecord[id] == false)
        {
            var accessibleFirst = UserProperty.BeastKnownDic[id];
            var accessibleSecond = UserProperty.BeastKnownDic[id + 1];

            if (accessibleFirst && accessibleSecond)
            {
                SetEnableButton();

                // The button shows at any level; only the notice badges wait for
                // RewardTabUnlockLevel.
                var beastBookOpenLevel = GameHost.GameDB.RewardTabUnlockLevel;

                if (UserProperty.AccountLevel.Value >= beastBookOpenLevel)
                {
                    GameHost.Bind.Lobby.RewardNoticeBook.SetActive(true);
                    GameHost.Bind.Lobby.RewardNoticeMain.SetActive(true);
                }

                return;
            }
        }

        SetDisableButton();
    }

    public void ChangeMaster()
    {
        var layout = SetParent.GetComponent<LayoutElement>();
        // Drops the LayoutElement, then moves SetParent to the end of CandidMaster's children and
        // shows it.
        Destroy(layout);
        SetParent.SetParent(CandidMaster);
        SetParent.gameObject.SetActive(true);
    }

    public override void SetEnableButton()
    {
        GetButton.enabled = true;
        gameObject.SetActive(true);
        EmphasisFX.SetActive(true);
    }

    public override void SetDisableButton()
    {
        GetButton.enabled = false;
        gameObject.SetActive(false);
    }
}
