/*
 * Lays out one growth pack card: on top of the shared item setup it sets the package name and a
 * description chosen by whether the id is the one pack with extra text. UIShopIAPPart sends
 * SetColor and SetRomeNumber by position after creation, and ExecuteEmphasis when the card is the
 * current pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopIAPPartGrowthItem : UIShopIAPPartItem
{
	public UIStringController PackageName;
	public Image Back;
	public GameObject Emphasis;
	public GameObject OneTimeLebel;
	public UIStringController Descript;
	public GameObject AddDescriptText;		//RF-3310 때문에, 문지기 비스트 패키지에서 설명 하나를 추가했다.

	public override void Initialize(UIShopIAPPart master, string id, string price)
	{
		// Base setup runs first so the fields set here override any shared state.
		base.Initialize(master, id, price);
		ShopDB get = GameHost.GameDB.ShopDic[id];

		PackageName.ChangeStringID(get.GoodsStringID);
		// Emphasis starts hidden; only ExecuteEmphasis turns it on.
		Emphasis.gameObject.SetActive(false);

		// 문지기 비스트 패키지가 아니면 꺼준다.
		if (id != "com.wbw.onetime.growup.price300000")
		{
			Debug.Log("当前显示 ------------------>  ID = " + id);

			AddDescriptText.SetActive(false);
			OneTimeLebel.SetActive(false);
			Descript.ChangeStringID(50793002);
		}
		else
		{
			AddDescriptText.SetActive(true);
			OneTimeLebel.SetActive(false);
			Descript.ChangeStringID(50793005);
		}
	}

	public void SetColor(int index)
	{
		// index must lie within the colour array, or the lookup throws.
		Back.color = GameHost.Bind.Lobby.ShopIAPGrowthPackColors[index];
	}

	public void SetRomeNumber(int index)
	{
		string romeNumber = string.Empty;
		if (index == 0)
		{
			romeNumber = "I";
		}
		else if (index == 1)
		{
			romeNumber = "II";
		}
		else if (index == 2)
		{
			romeNumber = "III";
		}
		else if (index == 3)
		{
			romeNumber = "IV";
		}
		else if (index == 4)
		{
			romeNumber = "V";
		}

		// Indices above 4 leave the text empty.
		PackageName.SetTextValue(romeNumber);
	}

	public void ExecuteEmphasis()
	{
		Emphasis.gameObject.SetActive(true);
	}
}
