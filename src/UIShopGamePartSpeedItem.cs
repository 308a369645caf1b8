/*
 * Speed buff row priced in candy. ReloadInfo first runs the base candy check. It then forces the
 * button off and shows MaxMask when the maximum is reached, and switches the title string and
 * remaining-time text depending on whether a shop speed buff is running. A timer coroutine starts
 * on enable only when a buff is running; it updates the remaining text every 0.5 s of real time
 * and holds while paused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShopGamePartSpeedItem : UIShopGamePartItem
{
	public Text RemainTime;
	public GameObject MaxMask;

	public override void Initialize(UIShopGamePart master, string id, int price)
    {
		base.Initialize(master, id, price);

		BuyButton.onClick.AddListener(() => { Master.BuySpeedBuff(this); });
	}

	public override void ReloadInfo()
    {
		base.ReloadInfo();

		if (UserProperty.IsMaxShopSpeedBuff())
        {
			MaxMask.SetActive(true);
			// This overrides any enable from the base candy check once the speed buff is at its
			// maximum.
			SetDisableLevelButton();
        }
        else
        {
			MaxMask.SetActive(false);
		}

		var d = GameHost.GameDB.ShopDic[ID];

		if (UserProperty.IsRemainShopSpeedBuff())
        {
			Name.ChangeStringID(50720012);
			Name.Value = d.Time;
			var remainTime = UserProperty.GetRemainShopSpeedBuffTime();
			// Minutes are truncated to an int; for example, 90.8 minutes becomes 90.
			RemainTime.text = App.Instance.Lang.TimeMinToDD((int)remainTime.TotalMinutes);
        }
        else
        {
			Name.ChangeStringID(50720011);
			Name.Value = d.Time;
			RemainTime.text = "-";
		}
	}

    private void OnEnable()
    {
        // The timer starts only if a buff is already running when the row is enabled.
        if (UserProperty.IsRemainShopSpeedBuff())
            StartCoroutine(Timer());
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator Timer()
    {
		TimeSpan remainTime;
		while (true)
        {
			// The wait comes before the first update, so the text first changes 0.5 s after
			// enable.
			yield return new WaitForSecondsRealtime(0.5f);
			remainTime = UserProperty.GetRemainShopSpeedBuffTime();
			// 0 이하면 판매 기간 종료이다.
			if (remainTime > TimeSpan.Zero)
			{
				RemainTime.text = App.Instance.Lang.TimeMinToDD((int)remainTime.TotalMinutes);
			}
			else
			{
				RemainTime.text = "-";
			}

			// Holds frame by frame while the app is paused, then resumes the loop.
			while (App.Instance.IsPaused)
				yield return null;
        }
    }
}
