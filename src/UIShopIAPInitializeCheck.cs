using Allanex.Service;
using System.Collections;
using UniRx;
using UnityEngine;

public class UIShopIAPInitializeCheck : MonoBehaviour
{
	public UIBlockerIndicator WaitingMask;
	public GameObject ShopClosedMask;
	public GameObject GoodsUI;

	private bool isTestMode = false;
	private bool isRetry = false;
	private System.IDisposable canceler;

	private void OnEnable()
	{
		// Reset so the first attempt after enabling waits 0.5s rather than the 1.5s retry delay.
		isRetry = false;
		WaitingMask.gameObject.SetActive(false);
		ShopClosedMask.SetActive(false);

		// Without a network, goods stay hidden and no store initialization is attempted.
		if (!PhoneInfo.IsEnableNetwork)
		{
			GoodsUI.SetActive(false);
			return;
		}

		// Once initialized, the goods UI is left as it is and no waiting mask is shown.
		if (GameHost.LobbyRuler.ShopIAPPart.IsInitialized)
		{
			return;
		}

		App.Instance.IAPSystem.Initialize(GameHost.LobbyRuler.ShopIAPPart.ShowIAPSuccess);
		StartIAPInit();

		// Goods stay hidden until the coroutine succeeds and shows them again.
		GoodsUI.SetActive(false);
	}

	private void StartIAPInit()
	{
		WaitingMask.gameObject.SetActive(true);
		WaitingMask.Indicator.gameObject.SetActive(true);

		if (!isTestMode)
		{
			// Kept so that OnDisable, or the failure path, can stop the running coroutine.
			canceler = Observable.FromCoroutine(WaitForInitialize).Subscribe();
		}
		else
		{
			canceler = Observable.FromCoroutine(TestWaitForInitialize).Subscribe();
		}
	}

	/// <summary>
	/// 인 게임 상점 연결을 시도하고 결과물을 받아오는 코루틴
	/// </summary>
	private IEnumerator WaitForInitialize()
	{
		IAPSystem system = App.Instance.IAPSystem;

		// 먼저 연결을 시도한다
		system.Connect();

		// 만약 이것이 재시도 루틴이면, 조금 더 딜레이를 준다
		if (isRetry)
		{
			yield return new WaitForSecondsRealtime(1.5f);
		}
		else
		{
			yield return new WaitForSecondsRealtime(0.5f);
		}

		// IAP 시스템이 연결 끝날때까지 기다린다.
		yield return WaitForIAPSystem();

		// 시스템 연결이 실패한게 아닌지, 시스템 상품이 잘 받아졌는지 확인한다.
		bool isValid = false;
		// A connection alone is not enough; at least one product must have come back.
		if (system.IsConnected && App.Instance.IAPSystem.Products != null && App.Instance.IAPSystem.Products.Count >= 1)
		{
			isValid = true;
		}

		// 여기까지 왔는데 실패라면, 연결에 실패한 경우임
		if (!isValid)
		{
			WaitingMask.Indicator.gameObject.SetActive(false);
			// Retry starts a fresh attempt with the longer delay. Close leaves the shop-closed
			// mask up until the next OnEnable.
			App.Instance.UI.ShowNetworkFailPopup(
				() =>
				{
					isRetry = true;
					StartIAPInit();
				},
				() =>
				{
					WaitingMask.gameObject.SetActive(false);
					ShopClosedMask.SetActive(true);
				});

			// Disposed and cleared here so that a retry can assign a new subscription.
			canceler.Dispose();
			canceler = null;
		}
		else
		{
			// 시스템 연결 성공, 상품목록 확보
			yield return null;

			InitializeIAPGoods();

			GoodsUI.SetActive(false);
			yield return null;

			// 잠시 기다렸다가 표시
			GoodsUI.SetActive(true);
			yield return new WaitForSecondsRealtime(0.5f);

			// 표시가 끝났음. 
			// 블로킹을 풀어준다. 그리고 연결은 끝
			WaitingMask.gameObject.SetActive(false);
		}
	}

	private IEnumerator WaitForIAPSystem()
	{
		var system = App.Instance.IAPSystem;
		while (system.IsConnectingInProgress)
		{
			yield return null;
		}
	}

	// 상품 목록을 초기화한다.
	private void InitializeIAPGoods()
	{
		// 가격 정보를 받아온다.
		var products = App.Instance.IAPSystem.Products;
		var prices = new System.Collections.Generic.Dictionary<string, string>();
		foreach (var item in products)
		{
			string price = item.Value.DisplayPrice;
			prices.Add(item.Key, price);
		}

		GoodsUI.SetActive(true);
		// UIShopIAPPart.Initialize looks up every shop item id in this dictionary, so each id
		// needs a store price here or it throws.
		GameHost.LobbyRuler.ShopIAPPart.Initialize(prices);
	}

	/// <summary>
	/// 테스트용 가격 정보로 상점을 초기화하는 코루틴
	/// </summary>
	private IEnumerator TestWaitForInitialize()
	{
		yield return null;

		// 상품 목록을 초기화한다.
		TestInitializeIAPGoods();

		GoodsUI.SetActive(false);
		yield return null;
		GoodsUI.SetActive(true);

		// 최소한은 이정도는 기다리는게 있어야할듯
		yield return new WaitForSecondsRealtime(1f);

		// 표시가 끝났음. 
		// 블로킹을 풀어준다. 그리고 연결은 끝
		WaitingMask.gameObject.SetActive(false);
	}

	private void TestInitializeIAPGoods()
	{
		// 가격 정보를 받아온다.
		var prices = new System.Collections.Generic.Dictionary<string, string>
		{
			{ "com.meltalin.candy.price2000", "$ 1.99" },
			{ "com.meltalin.candy.price5000", "$ 4.99" },
			{ "com.meltalin.candy.price10000", "$ 9.99" },
			{ "com.meltalin.candy.price30000", "$ 29.99" },
			{ "com.meltalin.candy.price50000", "$ 49.99" },
			{ "com.meltalin.candy.price100000", "$ 99.99" },
			{ "com.meltalin.pack.onetime.first.price5000", "$ 4.99" },
			{ "com.meltalin.pack.onetime.first.price10000", "$ 9.99" },
			{ "com.meltalin.pack.onetime.first.price30000", "$ 29.99" },
			{ "com.meltalin.pack.onetime.first.price50000", "$ 49.99" },
		};

		GoodsUI.SetActive(true);
		GameHost.LobbyRuler.ShopIAPPart.Initialize(prices);
	}

	private void OnDisable()
	{
		// Stops a wait that is still running. The failure path has already cleared the
		// subscription.
		if (canceler != null)
		{
			canceler.Dispose();
		}
	}
}
