/*
 * Runs the rewarded-ad section of the shop. It builds one row per ad reward type, sends a row's
 * button press to the ad service, and applies the reward when the video result comes back.
 * RequestAD sets isADProcess and records the start time. OnCompleteRewardAD then either grants the
 * reward or shows a failure popup, and ReserveADTime pushes the other running cooldowns forward by
 * the time the ad took. A new request is ignored until isADProcess is cleared, either by
 * OnSuccessRewardAD or by closing the failure popup.
 */
using Coffee.UIExtensions;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using DG.Tweening;

public class UIShopADPart
{
	/// <summary>
	/// Fixed list of ad reward types. Its order sets the on-screen row order and the types whose
	/// cooldowns ReserveADTime shifts.
	/// </summary>
	static List<eCoolTime> ADList;

	// 상품 정보들
	public Dictionary<eCoolTime, UIShopADPartItem> ItemDic = new Dictionary<eCoolTime, UIShopADPartItem>();

	/// <summary>
	/// The type whose ad is in flight, read back when the result callback arrives.
	/// </summary>
	eCoolTime RequestedItem = default(eCoolTime);
	DateTime ADStartTime = default(DateTime);
	bool isADProcess;

	static UIShopADPart()
    {
		ADList = new List<eCoolTime>();
		ADList.Add(eCoolTime.ADCandy);
		ADList.Add(eCoolTime.ADRecovery);
		ADList.Add(eCoolTime.ADSpeedBuff);
		ADList.Add(eCoolTime.ADGoldBuff);
	}

	public void Initialize()
    {
		var sample = GameHost.Bind.Lobby.ShopADItem;
		foreach(var type in ADList)
        {
			// One row object is made from the shared sample for each listed type; the sample
			// itself is hidden at the end.
			var obj = GameObjectCreator.MakeBro(sample.gameObject);
			var item = obj.GetComponent<UIShopADPartItem>();
			ItemDic.Add(type, item);
		}

		// Dictionary order is not relied on: sibling indices are set from ADList so the rows
		// appear in list order.
		for (int i = 0; i < ADList.Count; i++)
        {
			var item = ADList[i];
			ItemDic[item].transform.SetSiblingIndex(i);
        }

		foreach (var pair in ItemDic)
			pair.Value.Initialize(this, pair.Key);

		isADProcess = false;

		sample.gameObject.SetActive(false);
	}

	public void ReloadInfo()
    {
		foreach (var pair in ItemDic)
			pair.Value.ReloadInfo();
	}

    public void RequestAD(eCoolTime type)
    {
        // 아직 처리 중이다.
        if (isADProcess)
            return;
        // Set before the ad is requested so that repeated clicks during the video are dropped by
        // the check above.
        isADProcess = true;
        RequestedItem = type;

        // Input stays blocked until OnCompleteRewardAD dismisses the blocker.
        App.Instance.UI.CallBlocker();

        // Start of the ad period, later subtracted in ReserveADTime.
        ADStartTime = App.Instance.CurrentTime;

		App.Instance.ADs.ReqestShowRewardVideo(OnCompleteRewardAD);
	}

	void OnCompleteRewardAD(ADServiceComponent.eRewardVideoResult result)
    {
        App.Instance.UI.DismissBlocker();

		switch (result)
        {
			case ADServiceComponent.eRewardVideoResult.UNKNOWN:
				ShowADFailPopup(50780000, 50780010, () => { });
				break;
			case ADServiceComponent.eRewardVideoResult.FAIL_LOAD:
				ShowADFailPopup(50780000, 50780011, () => { });
				break;
			case ADServiceComponent.eRewardVideoResult.SOLD_OUT:
				// A sold-out result still grants the reward, but only after the player closes the
				// popup.
				ShowADFailPopup(50780000, 50780012, () => { OnSuccessRewardAD(RequestedItem); });
				break;
			case ADServiceComponent.eRewardVideoResult.PLAY_COMPLETE:
				OnSuccessRewardAD(RequestedItem);
				break;
		}

        // Runs right after the result arrives, even while a failure popup is still open.
        ReserveADTime();
    }

    void ReserveADTime()
    {
        // Elapsed time of the ad. For example, a start at 12:00:00 and a result at 12:00:35 give
        // 35 s, and that is added to the finish time of every other running cooldown.
        var remainTime = App.Instance.CurrentTime - ADStartTime;
        foreach (var type in ADList)
        {
            // The requested type is skipped; on success its cooldown is started fresh by
            // OnSuccessRewardAD.
            if (type == RequestedItem)
                continue;

            if (UserProperty.IsUnderCoolTime(type))
                UserProperty.CoolTimeFinishDic[type] += remainTime;
        }

        UserProperty.AddBeastStackForTime(remainTime);
    }

    void OnSuccessRewardAD(eCoolTime type)
	{
        // 보상 처리
        UserProperty.SetStartCoolTime(type);

        // UI
        ItemDic[type].ReloadInfo();

        ItemDic[type].StartCountdown();

        // The speed buff flag is set for every reward type, not only ADSpeedBuff.
        GameHost.GameDB.SetGameSpeedBuff(true);
        GameHost.GameDB.ReloadBuffIcons();

		string message;
		int index;
        switch (type)
        {
		    case eCoolTime.ADCandy:
			    // index holds the candy amount granted and is also used as the format argument of
			    // the message.
			    index = GameHost.GameDB.ADCandyReward;
			    UserProperty.Candy.Value += index;
			    message = string.Format(App.Instance.Lang.Word(50730010), index);
			    App.Instance.UI.ShowSplash(message, GameHost.Bind.CandySprite);

			    App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuyCandy");
			    break;

		    case eCoolTime.ADRecovery:
			    int candyReward = GameHost.GameDB.ADCandyReward2;
			    UserProperty.Candy.Value += candyReward;
			    var message2 = string.Format(App.Instance.Lang.Word(50730010), candyReward);
			    App.Instance.UI.ShowSplash(message2, GameHost.Bind.CandySprite);

			    App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuyCandy");
			    break;

		    case eCoolTime.ADSpeedBuff:
			    App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50780020));

			    App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuySpeedBuff");
			    break;

		    case eCoolTime.ADGoldBuff:
			    App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50780030));

			    App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuyGold");
			    break;
	    }

		// Clears the busy flag on success. In the sold-out path this runs from the popup action,
		// which clears it again afterwards.
		isADProcess = false;

		App.Instance.Analytics.SendAdsRewardEvent(type);
	}

	/// <summary>
	/// Shows a popup with only the right button. Both that button and the back action run onClose
	/// and then clear isADProcess.
	/// </summary>
	public void ShowADFailPopup(int titleID, int contentID, Action onClose)
    {
        var loc = App.Instance.Lang;

        var popup = new UIWindowInfo
        {
            Title = loc.Word(titleID),
            Content = loc.Word(contentID),
        };
        popup.LBActive = false;
        popup.MBActive = false;
        popup.RBActive = true;
        popup.RBttnText = loc.Word(10);
        popup.RBttnAction = () =>
        {
            onClose();
            isADProcess = false;
        };
		// Back routes through the same action, so closing either way has the same effect.
		popup.BackAction = () => { popup.RBttnAction(); };
		popup.WidthSize = 150;
        popup.HeightSize = 95;

        App.Instance.UI.ShowPopupWindow(popup);
    }
}
