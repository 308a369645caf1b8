/*
 * Builds and runs the in-game shop section with three kinds of rows: speed buff rows, one
 * meat-for-gold row and one candy-priced meat row. Speed rows are made from a sample that is
 * hidden afterwards, while each meat row reuses its bound sample object directly. Every Buy method
 * maps the clicked row back to its shop id and calls the matching UserProperty purchase. On
 * success it plays a sound and shows the success message after a 0.2 s delay. ReloadInfoCandy and
 * ReloadInfoGold refresh the candy-priced and gold-priced rows.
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
using UniRx;

public class UIShopGamePart : UIShopPart
{
	// 상품 정보들
	public Dictionary<string, UIShopGamePartMeatEggItem> MeatEggItemDic = new Dictionary<string, UIShopGamePartMeatEggItem>();
	public Dictionary<string, UIShopGamePartMeatGoldItem> MeatGoldItemDic = new Dictionary<string, UIShopGamePartMeatGoldItem>();
	public Dictionary<string, UIShopGamePartSpeedItem> SpeedItemDic = new Dictionary<string, UIShopGamePartSpeedItem>();

	public void Initialize()
    {
        Debug.Log("当前界面   UIShopGamePart");
        InitializeSpeedBuff();
		InitializeMeatGold();
		InitializeMeatEgg();

		ReloadInfoCandy();
		ReloadInfoGold();
	}

	public void InitializeSpeedBuff()
	{
		var dic = GameHost.GameDB.ShopDic;
		var sample = GameHost.Bind.Lobby.ShopGameSpeedItem;
		foreach (var pair in dic)
		{
			var type = pair.Value.Type;
			if (type == eShopGoods.SpeedBuff)
			{
				var obj = GameObjectCreator.MakeBro(sample.gameObject);
				var item = obj.GetComponent<UIShopGamePartSpeedItem>();
				SpeedItemDic.Add(pair.Key, item);
			}
		}

		foreach (var pair in SpeedItemDic)
        {
			// Speed rows take their price from the shop table entry with the same key.
			pair.Value.Initialize(this, pair.Key, dic[pair.Key].Price);

			// Each other row is moved to the front when visited, so later rows end up first. The
			// candy7 row goes to index 1 at its turn, so its final place depends on how many rows
			// are visited after it.
			if(pair.Key == "speedbuff.candy7")
            {
				pair.Value.transform.SetSiblingIndex(1);
			}
			else
            {
				pair.Value.transform.SetAsFirstSibling();
			}
		}

		sample.gameObject.SetActive(false);
	}

	public void InitializeMeatGold()
	{
		var dic = GameHost.GameDB.ShopDic;
		var sample = GameHost.Bind.Lobby.ShopGameMeatGoldItem;
		foreach (var pair in dic)
		{
			var type = pair.Value.Type;
			if (type == eShopGoods.MeatGold)
			{
				// No new object is made: the bound sample is used directly. The break keeps at
				// most one MeatGold row.
				var obj = sample.gameObject.GetComponent<UIShopGamePartMeatGoldItem>();
				var item = obj.GetComponent<UIShopGamePartMeatGoldItem>();
				MeatGoldItemDic.Add(pair.Key, item);
				break;
			}
		}

		foreach (var pair in MeatGoldItemDic)
			pair.Value.Initialize(this, pair.Key);
	}

	public void InitializeMeatEgg()
	{
		var dic = GameHost.GameDB.ShopDic;
		var sample = GameHost.Bind.Lobby.ShopGameMeatEggItem;
		foreach (var pair in dic)
		{
			var type = pair.Value.Type;
			if (type == eShopGoods.MeatEgg)
			{
				// As with gold, the sample is reused and only the first MeatEgg entry gets a row.
				var obj = sample.gameObject.GetComponent<UIShopGamePartMeatEggItem>();
				var item = obj.GetComponent<UIShopGamePartMeatEggItem>();
				MeatEggItemDic.Add(pair.Key, item);
				break;
			}
		}

		foreach (var pair in MeatEggItemDic)
			pair.Value.Initialize(this, pair.Key, 0);
	}

	public void ReloadInfoCandy()
    {
		foreach (var pair in MeatEggItemDic)
			pair.Value.ReloadInfo();

		foreach (var pair in SpeedItemDic)
			pair.Value.ReloadInfo();
	}

	public void ReloadInfoGold()
    {
        foreach (var pair in MeatGoldItemDic)
            pair.Value.ReloadInfo();
	}

	public void BuyMeatEgg(UIShopGamePartMeatEggItem item)
	{
		// An empty id means the row was not found in the dictionary; this leads to the NO_ID
		// alert.
		string id = string.Empty;
		foreach (var pair in MeatEggItemDic)
        {
			if(pair.Value == item)
            {
				id = pair.Key;
				break;
            }
		}

		// 상품 인덱스가 없다?
		if(string.IsNullOrEmpty(id))
        {
            ShowAlertFail(eResultShop.NO_ID);
			return;
		}

        bool isSuccess = false;
        // UserProperty reports the outcome through isSuccess; nothing is shown on failure here.
        UserProperty.RequestShopBuyMeatEgg(id, out isSuccess);

		if(isSuccess)
        {
            ShowLateResult("Lobby_BuyMeat");
        }
	}



    public void BuyMeatGold(UIShopGamePartMeatGoldItem item)
    {
        string id = string.Empty;
        foreach (var pair in MeatGoldItemDic)
        {
            if (pair.Value == item)
            {
                id = pair.Key;
                break;
            }
        }

		// 상품 인덱스가 없다?
		if (string.IsNullOrEmpty(id))
		{
			ShowAlertFail(eResultShop.NO_ID);
			return;
		}

        bool isSuccess = false;
        UserProperty.RequestShopBuyMeatGold(id, out isSuccess);

		if(isSuccess)
        {
            // While the primary mouse button is still down, a splash with text 50790011 is shown
            // instead of the delayed sound and success message.
            if (!Input.GetMouseButton(0))
            {
                ShowLateResult("Lobby_BuyMeat");
            }
            else
            {
                App.Instance.UI.ShowSplash(App.Instance.Lang.Word(50790011));
            }
        }
    }

    public void BuySpeedBuff(UIShopGamePartSpeedItem item)
    {
        string id = string.Empty;
        foreach (var pair in SpeedItemDic)
        {
            if (pair.Value == item)
            {
                id = pair.Key;
                break;
            }
        }

		// 상품 인덱스가 없다?
		if (string.IsNullOrEmpty(id))
		{
			ShowAlertFail(eResultShop.NO_ID);
			return;
		}

        bool isSuccess = false;
        UserProperty.RequestShopBuySpeedBuff(id, out isSuccess);

		if(isSuccess)
        {
            ShowLateResult("Lobby_BuySpeedBuff");
        }
	}

	public void ShowLateResult(string sound)
    {
		// A single value delayed by 0.2 s schedules the sound and success display once.
		Observable.Return(Unit.Default)
			.Delay(TimeSpan.FromSeconds(0.2))
			.Subscribe((_) =>
			{
				App.Instance.Sound.Fx.Play(eSFXType.UI, sound);
				ShowGamePartSuccess();
			});
	}
}
