/*
 * Shared setup for every shop purchase item: fills name, bonus, extra gold, icon and price from
 * the shop entry for its id, and wires the buy button back to the owning UIShopIAPPart. Subclasses
 * call this first and then add their own fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIShopIAPPartItem : MonoBehaviour
{
	public UIStringController Name;
	public UIStringController Bonus;
	public GameObject BonusObj;
	public UIStringController Omake;
	public GameObject OmakeObj;
	public Image Icon;
	public Button BuyButton;
	public Text Cost;

	public eShopGoods ItemType { get; set; }

	protected UIShopIAPPart Master;
	protected string ID { get; set; }

	public virtual void Initialize(UIShopIAPPart master, string id, string price)
	{
		Debug.Log($"成长礼包购买   UIShopIAPPartItem  master = {master}   id = {id}   price = {price}");
		Master = master;
		ID = id;
		// Both lookups use the id as key and throw if it is absent from either dictionary.
		var getData = GameHost.GameDB.ShopDic[id];
		Icon.sprite = App.Instance.UIElements.ShopIconDic[id];

		Name.ForceInitialize();
		Bonus.ForceInitialize();
		Omake.ForceInitialize();

		Name.Value = getData.CandyCount;
		Bonus.Value = getData.BonusCount;
		ItemType = getData.Type;

		// Zero hides the bonus and extra-gold blocks; nothing here shows them again.
		if (getData.BonusCount is 0)
		{
			BonusObj.SetActive(false);
		}

		Omake.ShortValue = true;
		Omake.Value = getData.GoldCount;

		if (getData.GoldCount is 0)
		{
			OmakeObj.SetActive(false);
		}

		Cost.text = price;

		// A new listener is added on each call, so calling Initialize twice would trigger two
		// purchases per click.
		BuyButton.onClick.AddListener(
			() =>
			{
				Master.BuyGoods(this);
			});
	}
}
