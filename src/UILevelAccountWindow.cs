/*
 * Account level-up popup. ShowWindow fills the level, candy and meat rows, lists newly opened
 * functions through SubWindow, blocks beast touches and fades in. Closing applies the level
 * rewards, notifies OnCloseWindow listeners and asks LobbyRuler for the next level-up window.
 * Setup runs lazily on the first ShowWindow. currentUILv carries the shown level from ShowWindow
 * to the close handlers, and each showing pushes one back-key entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UILevelAccountWindow : MonoBehaviour
{
	public Text Level;
	public GameObject CandyObj;
	public Text Candy;
	public GameObject MeatObj;
	public Text Meat;
	public Button Background;
	public Button Okay;
	public Transform FXParent;
	public ParticleSystem UIFX;
	public UILevelAccountWindowSub SubWindow;

	private int currentUILv;
	private bool isInitialized;
	/// <summary>
	/// This is static, so OnCloseWindow is shared by every instance of this window.
	/// </summary>
	private static Broadcaster.MIC onCloseWindowMIC = new Broadcaster.MIC();

	public static Broadcaster OnCloseWindow { get { return onCloseWindowMIC.Broadcaster; } }

	public bool IsWindowOpen { get; set; }

	void Initialize()
	{
		IsWindowOpen = false;

		// The particle prefab is replaced by an instance under FXParent, and UIFX points at that
		// instance from then on.
		var furObj = Instantiate(UIFX.gameObject);
		furObj.transform.SetParent(FXParent);
		furObj.transform.localPosition = Vector3.zero;
		furObj.transform.localScale = Vector3.one;
		UIFX = furObj.GetComponent<ParticleSystem>();

		Background.onClick.AddListener(() => { closeWindow(); App.Instance.BackKeyExecute.Pop(); });
		Okay.onClick.AddListener(() => { closeWindow(); App.Instance.BackKeyExecute.Pop(); });
		// The buttons stay disabled until the fade-in completes, so a click cannot close the
		// window mid-fade.
		Background.enabled = false;
		Okay.enabled = false;
		isInitialized = true;
	}

	public void ShowWindow(int lv, int candy, int meat, Action afterFadeIn)
	{
		if (!isInitialized)
			Initialize();

		GameHost.LobbyRuler.RequestBeastTouchDisable();
		currentUILv = lv;
		Level.text = lv.ToString();

		// A row is hidden for a zero or negative amount, but its text is still set.
		var candyActive = candy > 0;
		CandyObj.SetActive(candyActive);
		Candy.text = candy.ToString();

		var meatActive = meat > 0;
		MeatObj.SetActive(meatActive);
		Meat.text = meat.ToString();

		IsWindowOpen = true;
		ShowNewActiveFunc();

		// The back-key entry closes without popping; the button listeners close and pop the entry
		// themselves.
		App.Instance.BackKeyExecute.Push(() => { closeWindow(); });

		App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_AccountLevelUp");

		App.Instance.UI.FadeInWindow(gameObject, 16f, true).Subscribe((_) =>
		{
			afterFadeIn();
			Background.enabled = true;
			Okay.enabled = true;
		});
	}

	void closeWindow()
	{
		IsWindowOpen = false;
		gameObject.SetActive(false);
		Background.enabled = false;
		Okay.enabled = false;
		GameHost.LobbyRuler.RequestBeastTouchEnable();

		// Bonuses are applied before listeners hear of the close, so they see the updated levels.
		ExecuteLevelUpBonus();
		onCloseWindowMIC.Say();
		GameHost.LobbyRuler.ShowAccountLevelUpWindow();
		App.Instance.Analytics.SendAccountLevelEvent(currentUILv);
	}

	private void ExecuteLevelUpBonus()
	{
		// This runs only at exactly the equip level; an account with no filled slot passes -1 to
		// LootEquipItem.
		if (currentUILv == GameHost.GameDB.EquipFindAllowAccountLevel)
		{
			var equipCode = getRelevantEquipItem();
			GameHost.LobbyRuler.LootEquipItem(5, equipCode);
		}

		// Using >= together with the zero check grants each support power once, even when the
		// exact level was skipped. With a threshold of 10, reaching 12 still sets level 1, and
		// later levels leave it alone.
		if (currentUILv >= GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerA] && UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerA].Value == 0)
		{
			UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerA].Value = 1;
			GameHost.Bind.Battle.UISupportFires.SetActiveButtons(eSupportFire.DropFire, true, true);
		}

		if (currentUILv >= GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerB] && UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerB].Value == 0)
		{
			UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerB].Value = 1;
			GameHost.Bind.Battle.UISupportFires.SetActiveButtons(eSupportFire.Healer, true, true);
		}

		if (currentUILv >= GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerC] && UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerC].Value == 0)
		{
			UserProperty.BattleFuncLevel[eBattleItem.GoldSupportPowerC].Value = 1;
			GameHost.Bind.Battle.UISupportFires.SetActiveButtons(eSupportFire.Attacker, true, true);
		}

		if (currentUILv >= GameHost.GameDB.BeastDeleteUnlockLevel)
			GameHost.Bind.Lobby.BeastTrash.gameObject.SetActive(true);
	}

	private void ShowNewActiveFunc()
	{
		var db = GameHost.GameDB;
		var lobbyFuncAccountDic = db.CreateFuncActiveDic;

		// These are fixed announcements for specific levels; each is tab-only because FuncID is
		// -1.
		if (currentUILv == 2)
			SubWindow.AddNewFunc(40000104, -1);

		if (currentUILv == 2)
			SubWindow.AddNewFunc(50300000, -1);

		if (currentUILv == 3)
		{
			SubWindow.AddNewFunc(50400000, -1);
			SubWindow.AddNewFunc(40000105, -1);
		}

		if (currentUILv == GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerA])
			SubWindow.AddNewFunc(50410060, -1);

		if (currentUILv == 20)
			SubWindow.AddNewFunc(40000102, -1);

		if (currentUILv == 35)
			SubWindow.AddNewFunc(50500000, -1);

		if (currentUILv == GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerB])
			SubWindow.AddNewFunc(50410070, -1);

		if (currentUILv == GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerC])
			SubWindow.AddNewFunc(50410080, -1);

		if (currentUILv == GameHost.GameDB.BeastDeleteUnlockLevel)
			SubWindow.AddNewFunc(93000000, -1);

		var lobbyFuncTabID = 50300000;
		// Adds one line, under the lobby tab text, for each lobby function that unlocks at exactly
		// this level.
		if (lobbyFuncAccountDic.ContainsValue(currentUILv))
		{
			foreach (var item in lobbyFuncAccountDic)
			{
				if (item.Value == currentUILv)
				{
					var funcName = GameData.GetStringIDLobbyFuncItemName(item.Key);
					SubWindow.AddNewFunc(lobbyFuncTabID, funcName);
				}
			}
		}

		var battleFuncAccountDic = db.BattleFuncActiveDic;
		var battleFuncTabID = 50400000;
		if (battleFuncAccountDic.ContainsValue(currentUILv))
		{
			foreach (var item in battleFuncAccountDic)
			{
				if (item.Value == currentUILv)
				{
					var funcName = GameData.GetStringIDBattleFuncItemName(item.Key);
					SubWindow.AddNewFunc(battleFuncTabID, funcName);
				}
			}
		}

		// This must come last, after every AddNewFunc for this level.
		SubWindow.CombineText();
	}

	private int getRelevantEquipItem()
	{
		// Returns the equip code for the first occupied slot among slots 0 to 4, or -1 when none
		// is filled.
		for (var i = 0; i < 5; i++)
		{
			if (UserProperty.BeastSlots.ContainsKey(i) && UserProperty.BeastSlots[i] != null)
			{
				var beastRole = UserProperty.BeastSlots[i].Role;
				var equipCode = UIEquipCooker.GetEquipItemByRole(beastRole);
				return equipCode;
			}
		}

		return -1;
	}
}
