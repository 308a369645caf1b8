/*
 * Builds the in-app purchase section of the shop from the shop database and a map of product keys
 * to display prices, then keeps it in step with what the user has bought. Initialize clones
 * template elements into three groups (growth packs, candy packages, normal goods in pairs), each
 * headed by a margin, and records every created item in ItemDic under its product key. ReloadInfo
 * then hides purchased items and shows only the next growth pack in order. BuyGoods finds an
 * item's key by reference in ItemDic, runs the purchase, and on success refreshes the view and may
 * show a follow-up popup or add a beast.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIShopIAPPart : UIShopPart
{
	/// <summary>
	/// Maps product key to the item UI created for it; BuyGoods and ReloadInfo both depend on every
	/// shown item being registered here.
	/// </summary>
	public Dictionary<string, UIShopIAPPartItem> ItemDic = new Dictionary<string, UIShopIAPPartItem>();
	/// <summary>
	/// Holds the three margins in creation order: index 0 before growth packs, 1 before candy
	/// packages, 2 before normal goods.
	/// </summary>
	public List<UIShopMargin> MarginList = new List<UIShopMargin>();

	/// <summary>
	/// Set only at the end of Initialize; the shop check component skips setup while this is true.
	/// </summary>
	public bool IsInitialized = false;

	// 성장 패키지 순서를 관리하는 리스트
	private List<string> orderGrowthPack = new List<string>();

	// 2배 할인을 보기 위한 키워드
	private const string doublePackKeyword = "com.wbw.pack.onetime.first";

	/// <summary>
	/// The order of this list is the order in which growth packs are offered; ReloadInfo uses the
	/// count of purchased growth packs as an index into it.
	/// </summary>
	public UIShopIAPPart()
	{
		// 성장 패키지는 순서대로 사용해야한다.
		orderGrowthPack.Add("com.wbw.onetime.growup.price10000");
		orderGrowthPack.Add("com.wbw.onetime.growup.price30000");
		orderGrowthPack.Add("com.wbw.onetime.growup.price60000");
		orderGrowthPack.Add("com.wbw.onetime.growup.price100000");
		orderGrowthPack.Add("com.wbw.onetime.growup.price300000");
	}

	/// <summary>
	/// Must run once: a second call adds the same keys to ItemDic again, and Dictionary.Add throws
	/// on duplicates.
	/// </summary>
	public void Initialize(Dictionary<string, string> priceDic)
	{
		var data = GameHost.GameDB.ShopDic;
		
		// 상품을 종류별로 나누어 리스트에 저장한다.
		List<ShopDB> goodsPackList = new List<ShopDB>();
		foreach (var item in data)
		{
			if(item.Value.Type != eShopGoods.IAP_Package)
				continue;

			goodsPackList.Add(item.Value);
		}
		// Both lists are sorted by price ascending, which is the order items are later created in.
		goodsPackList.Sort((v1, v2) => v1.Price.CompareTo(v2.Price));

		List<ShopDB> normalGoodsList = new List<ShopDB>();
		foreach (var item in data)
		{
			if(item.Value.Type != eShopGoods.IAP)
				continue;

			normalGoodsList.Add(item.Value);
		}
		normalGoodsList.Sort((v1, v2) => v1.Price.CompareTo(v2.Price));
		
		List<string> sortCandyPack = new List<string>();
		// Maps each sorted entry back to its key by matching candy count, bonus count and price
		// against every shop entry, because the sorted list holds values without keys.
		for(int i = 0; i < goodsPackList.Count; i++)
		{
			int candyCount = goodsPackList[i].CandyCount;
			int bonusCount = goodsPackList[i].BonusCount;
			int price = goodsPackList[i].Price;

			foreach (var item in data)
			{
				if(item.Value.CandyCount != candyCount)
					continue;

				if(item.Value.BonusCount != bonusCount)
					continue;

				if(item.Value.Price != price)
					continue;

				sortCandyPack.Add(item.Key);
			}
		}

		List<string> sortNormalGoodsPack = new List<string>();
		for(int i = 0; i < normalGoodsList.Count; i++)
		{
			int candyCount = normalGoodsList[i].CandyCount;
			int bonusCount = normalGoodsList[i].BonusCount;
			int price = normalGoodsList[i].Price;

			foreach (var item in data)
			{
				if(item.Value.CandyCount != candyCount)
					continue;

				if(item.Value.BonusCount != bonusCount)
					continue;

				if(item.Value.Price != price)
					continue;

				sortNormalGoodsPack.Add(item.Key);
			}
		}
		
		UIShopMargin margin = GameHost.Bind.Lobby.ShopIAPMargin;

		// MakeBro is called on the template object; the templates are deactivated near the end,
		// once all copies exist.
		var marginGo1 = GameObjectCreator.MakeBro(margin.gameObject);
		var marginMargin1 = marginGo1.GetComponent<UIShopMargin>();
		MarginList.Add(marginMargin1);

		var growth = GameHost.Bind.Lobby.ShopIAPGrowthElement;
		for (int i = 0; i < orderGrowthPack.Count; i++)
		{
			var go1 = GameObjectCreator.MakeBro(growth.gameObject);
			var growthInfo = go1.GetComponent<UIShopIAPPartGrowthItem>();
			ItemDic.Add(orderGrowthPack[i], growthInfo);
		}

		var marginGo2 = GameObjectCreator.MakeBro(margin.gameObject);
		var marginMargin2 = marginGo2.GetComponent<UIShopMargin>();
		MarginList.Add(marginMargin2);

		var pack = GameHost.Bind.Lobby.ShopIAPPackageElement;
		for (int i = 0; i < sortCandyPack.Count; i++)
		{
			var go2 = GameObjectCreator.MakeBro(pack.gameObject);
			var packInfo = go2.GetComponent<UIShopIAPPartPackItem>();
			ItemDic.Add(sortCandyPack[i], packInfo);
		}

		var marginGo3 = GameObjectCreator.MakeBro(margin.gameObject);
		var marginMargin3 = marginGo3.GetComponent<UIShopMargin>();
		MarginList.Add(marginMargin3);

		var goods = GameHost.Bind.Lobby.ShopIAPElement;
		var strKeyList = new List<string>();
		// Keys are grouped two per book element, left then right; with an odd count the last key
		// is left without an element.
		for (int i = 0; i < sortNormalGoodsPack.Count; i++)
		{
			strKeyList.Add(sortNormalGoodsPack[i]);
			if (strKeyList.Count == 2)
			{
				var go3 = GameObjectCreator.MakeBro(goods.gameObject);
				var goodsInfoLeft = go3.GetComponent<UIShopBookTypeElement>();
				goodsInfoLeft.Initialize<UIShopIAPPartItem>();

				ItemDic.Add(strKeyList[0], goodsInfoLeft.ItemLeft.GetComponent<UIShopIAPPartItem>());
				ItemDic.Add(strKeyList[1], goodsInfoLeft.ItemRight.GetComponent<UIShopIAPPartItem>());

				strKeyList.Clear();
			}
		}

		foreach (KeyValuePair<string, UIShopIAPPartItem> item in ItemDic)
		{
			// priceDic must contain a price for every key in ItemDic, or the indexer throws.
			item.Value.Initialize(this, item.Key, priceDic[item.Key]);
		}

		// 성장 패키지는 칸이 앞쪽에 있는다
		for (int i = 0; i < orderGrowthPack.Count; i++)
		{
			var packKey = orderGrowthPack[i];
			// Each pack is moved to the front in turn, so the last one in the list ends up first.
			ItemDic[packKey].transform.SetAsFirstSibling();
			// SendMessage reaches SetColor and SetRomeNumber on UIShopIAPPartGrowthItem, passing
			// the pack's position in the order list.
			ItemDic[packKey].SendMessage("SetColor", i);
			ItemDic[packKey].SendMessage("SetRomeNumber", i);
		}

		// 마진 1번은 없는거나 다름 없다.
		MarginList[0].transform.SetAsFirstSibling();
		MarginList[0].gameObject.SetActive(false);

		// 2번 마진의 위치 조정, 성장 패키지 수 +1 만큼이 위치이다.
		int marginIndex = orderGrowthPack.Count + 1;
		// With five growth packs, margin 0 sits at index 0 and the packs at 1 to 5, so index 6
		// places this margin directly after them.
		MarginList[1].transform.SetSiblingIndex(marginIndex);

		margin.gameObject.SetActive(false);
		goods.gameObject.SetActive(false);
		pack.gameObject.SetActive(false);
		growth.gameObject.SetActive(false);

		// 구매한 목록 체크해서 off
		ReloadInfo();

		IsInitialized = true;
	}

	/// <summary>
	/// Relies on Initialize having filled ItemDic and MarginList.
	/// </summary>
	public void ReloadInfo()
	{
		int buyGrowthCount = UserProperty.PurchasedGrowthPackages.Count;
		// Example: two growth packs bought gives index 2, so only the third pack is shown; once
		// all five are bought no key matches "nothing" and every growth pack is hidden.
		string nowGrowthPack = (buyGrowthCount >= orderGrowthPack.Count) ? "nothing" : orderGrowthPack[buyGrowthCount];

		int doublePackCount = 0;

		foreach (KeyValuePair<string, UIShopIAPPartItem> item in ItemDic)
		{
			if (UserProperty.PurchasedPackages.Contains(item.Key))
			{
				item.Value.BuyButton.enabled = false;
				item.Value.gameObject.SetActive(false);
			}
			//RF-4853 두번 결제시 이중 할인을 그려주는 부분
			else if(item.Key.Contains(doublePackKeyword))
			{
				// Counts unbought items whose key contains the double-discount keyword; if none
				// remain, the margin above the candy packages is hidden.
				++doublePackCount;
			}

			// 성장 패키지의 경우 우선순위가 높은 것부터 노출시킨다
			if (orderGrowthPack.Contains(item.Key))
			{
				// This check runs after the purchased check, so a growth pack that is both bought
				// and current would be shown again.
				if (nowGrowthPack == item.Key)
				{
					item.Value.BuyButton.enabled = true;
					item.Value.gameObject.SetActive(true);

					item.Value.SendMessage("ExecuteEmphasis");
				}
				else
				{
					item.Value.BuyButton.enabled = false;
					item.Value.gameObject.SetActive(false);
				}
			}
		}

		if(doublePackCount == 0)
		{
			MarginList[1].gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// The item is identified by reference, not by a stored ID, so it must be the same instance
	/// registered in ItemDic.
	/// </summary>
	public void BuyGoods(UIShopIAPPartItem item)
	{
		// 구매할 상품의 ID 값을 찾는다
		string requestedGoodsID = string.Empty;
		foreach (var pair in ItemDic)
		{
			if (pair.Value == item)
			{
				requestedGoodsID = pair.Key;
				break;
			}
		}

		if (string.IsNullOrEmpty(requestedGoodsID))
		{
			ShowAlertFail(eResultShop.NO_ID);
			return;
		}

		// The blocker is dismissed in both the result and cancel callbacks, so every path that
		// reaches the purchase call clears it.
		App.Instance.UI.CallBlocker(true);

		// 상품을 구매한다.
		App.Instance.IAPSystem.BuyProduct(requestedGoodsID,
			isSuccess =>
			{
				if (isSuccess)
				{
					// 결제 성공
					ShowIAPSuccess(requestedGoodsID);
					App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuyCandy");

					// Runs before the next-pack popup so the newly unlocked growth pack is already
					// visible when the popup appears.
					ReloadInfo();

					//구매 다음 성장패키지 알림 팝업
					ShowPopupNextPack(requestedGoodsID);

					//문지기 비스트 추가 RF-2745
					PackageAddBeast(requestedGoodsID);
				}
				else
				{
					// 결제 실패(사유: Disconnect)
					ShowAlertFail(eResultShop.DISCONNECT);
				}

				App.Instance.UI.DismissBlocker();
			},
			() =>
			{
				// 결제 실패(사유: User Cancel)
				ShowAlertCancel();
				App.Instance.UI.DismissBlocker();
			});
	}

	private void ShowPopupNextPack(string requestedGoodsID)
	{
		if (orderGrowthPack.Contains(requestedGoodsID))
		{
			// 다음에 오픈 할 성장 패키지 팝업
			App.Localize lang = App.Instance.Lang;
			int i = 0;
			// The loop leaves i one past the bought pack, so the numeral names the next pack:
			// buying the first pack gives i = 1 and "II"; buying the last gives 5 and no popup.
			for (i = 0; i < orderGrowthPack.Count; i++)
			{
				if (orderGrowthPack[i] == requestedGoodsID)
				{
					i++;
					break;
				}
			}

			string romeNumber = string.Empty;

			if (i == 0)
			{
				romeNumber = "I";
			}
			else if (i == 1)
			{
				romeNumber = "II";
			}
			else if (i == 2)
			{
				romeNumber = "III";
			}
			else if (i == 3)
			{
				romeNumber = "IV";
			}
			else if (i == 4)
			{
				romeNumber = "V";
			}
			else
			{
				return;
			}

			UIWindowInfo nextPackPopup = new UIWindowInfo()
			{
				Title = lang.Word(50790010),
				Content = string.Format(lang.Word(50793003), romeNumber),
				LBActive = false,
				MBActive = false,
				RBActive = true,
				RBttnText = lang.Word(10),				// OK
				RBttnAction = () => { },
				WidthSize = 155,
				HeightSize = 90,
			};
			// Back closes the popup the same way as the right button.
			nextPackPopup.BackAction = () => { nextPackPopup.RBttnAction(); };

			App.Instance.UI.ShowPopupWindow(nextPackPopup);
		}
	}

	private void PackageAddBeast(string requestedGoodsID)
	{
		// 문지기 비스트 추가, RF-2745
		if (requestedGoodsID == "com.wbw.onetime.growup.price300000")
		{
			int beastID = 1000350;
			Vector2 pos = GameHost.GameScreen.LobbyOffsetCenter;
			// The new beast is locked right after being added and its lock state is displayed.
			BeastSpirit newPack = GameHost.LobbyRuler.AddNewBeastSpirit(beastID, pos);
			newPack.SelfData.IsLock = true;
			newPack.DisplayLockInfo();
		}
	}
}
