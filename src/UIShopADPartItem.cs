/*
 * Shows one ad reward row: icon, title, remaining cooldown and gauge. Clicks are forwarded to the
 * owning UIShopADPart. ReloadInfo reads the cooldown state from UserProperty. While the object is
 * active and a cooldown is running, a coroutine repeats ReloadInfo every 0.33 s of real time,
 * skipping updates while paused. The coroutine stops once the cooldown ends, because
 * SetEnableADButton calls StopAllCoroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShopADPartItem : MonoBehaviour
{
	public GameObject PropertyIconObj;

	public UIStringController Name;
	public Image Icon;
	public Button ADButton;
	public Slider CoolGauge;
	public Text RemainTime;

	/// <summary>
	/// Owning part that receives ad requests from this row.
	/// </summary>
	protected UIShopADPart Master;
	protected eCoolTime Type { get; set; }

	public void Initialize(UIShopADPart master, eCoolTime type)
    {
		Master = master;
		Type = type;

		Icon.sprite = App.Instance.UIElements.ShopIconDic[type.ToString()];
		RemainTime.text = "-";

		InitializeTitle();

		ADButton.onClick.AddListener(() =>
		{
			App.Instance.Analytics.SendAdsClickEvent(Type);
			Master.RequestAD(Type);
		});

		ReloadInfo();
	}

	public void ReloadInfo()
    {
		if(UserProperty.IsUnderCoolTime(Type))
        {
			var remainTime = UserProperty.GetRemainCoolTime(Type);

			RemainTime.text = App.Instance.Lang.TimeSecToHHMMSS((int)remainTime.TotalSeconds);

			SetDisableADButton();
			// The gauge shows the remaining cooldown rate; SetDisableADButton zeroed it just
			// before.
			CoolGauge.value = UserProperty.GetRemainCoolTimeRate(Type);
        }
        else
        {
			SetEnableADButton();
		}
    }

	public void SetEnableADButton()
	{
		RemainTime.text = "-";
		ADButton.enabled = true;
		ADButton.image.color = GameHost.Bind.BaseEnableColorCandy;
		CoolGauge.value = 1;
		// This ends the Timer coroutine once the cooldown has run out.
		StopAllCoroutines();
	}
	public void SetDisableADButton()
	{
		ADButton.enabled = false;
		ADButton.image.color = GameHost.Bind.BaseDisableColor;
		CoolGauge.value = 0;
	}

	public void StartCountdown()
    {
		// Coroutines cannot start on an inactive object; OnEnable calls this again when the row is
		// shown.
		if (!gameObject.activeInHierarchy)
			return;
		ReloadInfo();

		if (UserProperty.IsUnderCoolTime(Type))
			StartCoroutine(Timer());
    }

	/// <summary>
	/// Only ADCandy and ADRecovery show the property icon with a candy amount. ADSpeedBuff matches
	/// no branch here, so only its string ID is set.
	/// </summary>
	void InitializeTitle()
    {
		PropertyIconObj.SetActive(false);
		Name.ChangeStringID(GetNameStrID());
		if (Type == eCoolTime.ADCandy)
		{
			Name.Value = GameHost.GameDB.ADCandyReward;
			PropertyIconObj.SetActive(true);
		}
		else if (Type == eCoolTime.ADCupTime)
		{
			Name.Value = GameHost.GameDB.CoolTimeDic[Type].TotalMinutes;
		}
		else if (Type == eCoolTime.ADGoldBuff)
		{
			Name.Value = GameHost.GameDB.CoolTimeDic[Type].TotalMinutes;
		}
		else if (Type == eCoolTime.ADRecovery)
		{
			Name.Value = GameHost.GameDB.ADCandyReward2;
			PropertyIconObj.SetActive(true);
		}
	}

	int GetNameStrID()
    {
		if (Type == eCoolTime.ADCandy)
		{
			return 50730010;
		}
		else if (Type == eCoolTime.ADCupTime)
		{
			return 50730020;
		}
		else if (Type == eCoolTime.ADGoldBuff)
		{
			return 50730030;
		}

		// Types without their own branch, including ADRecovery and ADSpeedBuff, share the ADCandy
		// string ID.
		return 50730010;
	}

	private void OnEnable()
    {
		StartCountdown();
	}
    private void OnDisable()
    {
		StopAllCoroutines();
	}

    IEnumerator Timer()
    {
        while (true)
        {
			if(App.Instance.IsPaused == false)
            {
				ReloadInfo();
			}
			// Real-time wait, so the refresh rate does not depend on the time scale.
			yield return new WaitForSecondsRealtime(0.33f);
		}
    }
}
