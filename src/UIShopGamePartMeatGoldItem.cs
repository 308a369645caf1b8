/*
 * Meat row bought with gold. It has its own two-argument Initialize, compares Gold against
 * MeatCost in ReloadInfo and uses the gold enable color. The base candy logic is not used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShopGamePartMeatGoldItem : UIShopGamePartItem
{
	/// <summary>
	/// Current gold price, refreshed by SetCost on each reload.
	/// </summary>
	double MeatCost;

	public void Initialize(UIShopGamePart master, string id)
	{
		Master = master;
		ID = id;

		Name.ChangeStringID(50700003);

		var shopDB = GameHost.GameDB.ShopDic[id];

		Icon.sprite = App.Instance.UIElements.ShopIconDic[id];
		SetCost();

		BuyButton.onClick.AddListener(() => { Master.BuyMeatGold(this); });
	}

	public override void ReloadInfo()
	{
		SetCost();

		if (UserProperty.Gold.Value >= MeatCost)
		{
			SetEnableButton();
		}
		else
		{
			SetDisableButton();
			// The ratio is written after SetDisableButton, which had zeroed the gauge.
			CostGauge.value = UserProperty.Gold.GetRatio(MeatCost);
		}
	}

	void SetCost()
    {
		int buyCount = UserProperty.BuyGoodsCountMeatGold;
		// The meat amount is looked up by the capped purchase count.
		buyCount = Mathf.Min(GameHost.GameDB.MeatGoldDic.Count, buyCount);

		Name.Value = GameHost.GameDB.MeatGoldDic[buyCount].MeatAmount;
		// The gold price comes from GetShopMeatGoldCost, not from the MeatGoldDic entry.
		MeatCost = GameHost.GameDB.GetShopMeatGoldCost(); ;
		Cost.text = App.Instance.Lang.Gold(MeatCost, true);
	}

	public void SetEnableButton()
	{
		BuyButton.enabled = true;
		BuyButton.image.color = GameHost.Bind.BaseEnableColorGold;
		CostGauge.value = 1;
	}
	public void SetDisableButton()
	{
		BuyButton.enabled = false;
		BuyButton.image.color = GameHost.Bind.BaseDisableColor;
		CostGauge.value = 0;
	}
}
