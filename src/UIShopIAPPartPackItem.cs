/*
 * Sets up a candy package card: shared item setup, then the total amount and the package name,
 * after which the card starts hidden.
 */
using UnityEngine;

public class UIShopIAPPartPackItem : UIShopIAPPartItem
{
	public UIStringController PackageName;
	public UIStringController Total;

	public override void Initialize(UIShopIAPPart master, string id, string price)
	{
		Debug.Log($"成长礼包购买   UIShopIAPPartPackItem  master = {master}   id = {id}   price = {price}");
		base.Initialize(master, id, price);

		ShopDB get = GameHost.GameDB.ShopDic[id];
		// Total shown is candy plus bonus, e.g. 100 candy and 20 bonus give 120.
		int total = get.CandyCount + get.BonusCount;
		Total.Value = total;

		PackageName.ChangeStringID(get.GoodsStringID);

		// 우선은 묶음 상품을 다 날린다.
		gameObject.SetActive(false);
	}
}
