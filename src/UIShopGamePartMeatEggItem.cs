/*
 * Shows the meat-egg shop entry, whose price, level label and meat amount come from the MeatEggDic
 * entry picked by the player's meat-egg purchase count. Initialize and ReloadInfo both refresh
 * these through SetGoodsStat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShopGamePartMeatEggItem : UIShopGamePartItem
{
	public Text Level;
	
	public override void Initialize(UIShopGamePart master, string id, int price)
    {
        var totalDB = GameHost.GameDB.MeatEggDic;

		int buyCount = UserProperty.BuyGoodsCountMeatEgg;
		// Clamps to the last entry, so with 5 entries and 7 purchases, entry 4 is used.
		buyCount = Mathf.Min(totalDB.Count - 1, buyCount);

		price = totalDB[buyCount].Cost;

		base.Initialize(master, id, price);

        Name.ChangeStringID(50700003);
        
        SetGoodsStat();

		BuyButton.onClick.AddListener(() => { Master.BuyMeatEgg(this); });
    }

	public override void ReloadInfo()
    {
		SetGoodsStat();

        base.ReloadInfo();
	}

	void SetGoodsStat()
    {
		var totalDB = GameHost.GameDB.MeatEggDic;

		int buyCount = UserProperty.BuyGoodsCountMeatEgg;
		buyCount = Mathf.Min(totalDB.Count - 1, buyCount);

		Price = totalDB[buyCount].Cost;
		Cost.text = string.Format("{0:#,##0}", Price);

		var levelText = App.Instance.Lang.Word(99999995);
		// The label is one-based: a count of 0 shows level 1.
		Level.text = levelText + (buyCount+1);

		var amount = totalDB[buyCount].MeatAmount;
		Name.Value = amount;
	}
}
