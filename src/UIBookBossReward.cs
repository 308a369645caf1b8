/*
 * Reward button for one boss, whose known state is passed in by the caller. The button shows while
 * the boss is known and the reward unpaid. A click pays candy, records it, clears the notice
 * badges, refreshes the boss library and quests, and shows a splash with the amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBookBossReward : UIRewardItem
{
    public GameObject EmphasisFX;

    public void Initialize(int id)
    {
        var reward = GameHost.GameDB.BossReward[id];
        Reward.text = string.Format("{0:#,###}", reward);

        GetButton.onClick.AddListener(() =>
        {
            // The amount is looked up again at click time, and that one value feeds both the candy
            // total and the splash text.
            var reward01 = GameHost.GameDB.BossReward[id];
            UserProperty.Candy.Value += reward01;
            UserProperty.BossRewardPayRecord[id] = true;
            GameHost.Bind.Lobby.RewardNoticeBoss.SetActive(false);
            GameHost.Bind.Lobby.RewardNoticeMain.SetActive(false);

            GameHost.LobbyRuler.BossLibrary.ReloadInfo();
            GameHost.LobbyRuler.QuestMaster.ReloadInfo();

            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_GetReward");

            var addString = string.Format(App.Instance.Lang.Word(50730010), reward01);
            App.Instance.UI.ShowSplash(addString, GameHost.Bind.CandySprite);
        });
    }

    public void ReloadInfo(int id, bool known)
    {
        if (known && UserProperty.BossRewardPayRecord[id] == false)
        {
            SetEnableButton();

            // The badges need RewardTabUnlockLevel; the button itself does not.
            var bossLibraryOpenLevel = GameHost.GameDB.RewardTabUnlockLevel;

            if (UserProperty.AccountLevel.Value >= bossLibraryOpenLevel)
            {
                GameHost.Bind.Lobby.RewardNoticeBoss.SetActive(true);
                GameHost.Bind.Lobby.RewardNoticeMain.SetActive(true);
            }

            return;
        }

        SetDisableButton();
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
