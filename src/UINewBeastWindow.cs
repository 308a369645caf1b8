/*
 * New-beast popup. ShowWindow fills the icon, grade colour, name, candy and four stat rows for the
 * beast ID, then fades in after a delay. Closing may reveal the mutant machine, then re-enables
 * beast touches, asks LobbyRuler for the next new-beast window and notifies OnCloseWindow
 * listeners. Setup runs lazily on the first ShowWindow.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UINewBeastWindow : MonoBehaviour
{
	public Image Grade;
	public Image Icon;
	public UIStringController BeastName;
	public Text Candy;
	public Button Background;
	public Button Okay;
	public Transform FXParent;
	public ParticleSystem UIFX;
	public StatUI[] UIStat;

	private BeastElements iconDB;
	private bool isInitialized;
	private static Broadcaster.MIC onCloseWindowMIC = new Broadcaster.MIC();

	public static Broadcaster OnCloseWindow { get { return onCloseWindowMIC.Broadcaster; } }

	public bool IsWindowOpen { get; set; }
	/// <summary>
	/// This is decided in ShowWindow and read in closeWindow.
	/// </summary>
	private bool showMutantMachine;

	[Serializable]
	public class StatUI
	{
		public Text Basis;
		public Text Total;
		public GameObject Emphasis;
	}

	void Initialize()
	{
		IsWindowOpen = false;

		// UIFX is swapped for its own instance under FXParent.
		var furObj = Instantiate(UIFX.gameObject);
		furObj.transform.SetParent(FXParent);
		furObj.transform.localPosition = Vector3.zero;
		furObj.transform.localScale = Vector3.one;
		UIFX = furObj.GetComponent<ParticleSystem>();

		Background.onClick.AddListener(() => { closeWindow(); App.Instance.BackKeyExecute.Pop(); });
		Okay.onClick.AddListener(() => { closeWindow(); App.Instance.BackKeyExecute.Pop(); });
		Background.enabled = false;
		Okay.enabled = false;
		iconDB = App.Instance.BeastElements;
		isInitialized = true;
	}

	public void ShowWindow(int id, int candy, Action afterFadeIn)
	{
		if (!isInitialized)
			Initialize();

		GameHost.LobbyRuler.RequestBeastTouchDisable();
		Icon.sprite = iconDB.GetLobbyBeastIconSprite(id);
		Grade.color = GameHost.GameDB.GetBeastGradeColor(id);
		BeastName.ChangeStringID(id);
		Candy.text = candy.ToString();
		setStatInfo(id);

		// IDs ending in 1, such as 1000011, count as machine-opening. The machine is shown only
		// when the known mutant count is also exactly 1.
		var machineOpen = id % 10 == 1;
		var quest = UserProperty.GetQuestKnownMutantCount() == 1;
		showMutantMachine = machineOpen && quest;

		IsWindowOpen = true;

		App.Instance.BackKeyExecute.Push(() => { closeWindow(); });

		App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_NewBeast");

		// The subscription is delayed by 0.7 seconds, so afterFadeIn and the button enabling come
		// no earlier than that.
		App.Instance.UI.FadeInWindow(gameObject, 16f, true).DelaySubscription(TimeSpan.FromSeconds(0.7f)).Subscribe((_) =>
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

		// The machine is revealed before touches return and before the next window is requested.
		if (showMutantMachine)
		{
			GameHost.Bind.Lobby.MutantMachine.SetActive(true);
			GameHost.Bind.Lobby.MutantMachine.ExecuteFXFirstShow();
		}

		GameHost.LobbyRuler.RequestBeastTouchEnable();
		GameHost.LobbyRuler.ShowNewBeastWindow();
		onCloseWindowMIC.Say();
	}

	private void setStatInfo(int id)
	{
		// UIStat needs at least four entries; the rows are power, stamina, gold loot chance and
		// critical chance.
		var role = GameHost.GameDB.BeastDic[id].Role;

		for (var i = 0; i < 4; i++)
			UIStat[i].Emphasis.SetActive(false);

		// Basis shows the raw stat and Total the full one. Chances are fractions scaled to
		// percent, so 0.125 shows as 12.5% and 0.1 as 10%.
		UIStat[0].Basis.text = App.Instance.Lang.Unit(GameHost.GameDB.GetBeastRawPower(id));
		UIStat[1].Basis.text = string.Format("{0:0}", GameHost.GameDB.GetBeastRawMaxStamina(id));
		UIStat[2].Basis.text = string.Format("{0:0.#}%", GameHost.GameDB.GetBeastRawGoldLootChance(id) * 100);
		UIStat[3].Basis.text = string.Format("{0:0.#}%", GameHost.GameDB.BeastDic[id].CriChance * 100);
		UIStat[0].Total.text = App.Instance.Lang.Unit(GameHost.GameDB.GetBeastPower(id));
		UIStat[1].Total.text = string.Format("{0:0}", GameHost.GameDB.GetBeastMaxStamina(id));
		UIStat[2].Total.text = string.Format("{0:0.#}%",GameHost.GameDB.GetBeastGoldLootChance(id) * 100);
		UIStat[3].Total.text = string.Format("{0:0.#}%", GameHost.GameDB.GetBeastCriChance(id) * 100);

		// One or two rows are emphasised by role; any role not listed here emphasises none.
		switch (role)
		{
			case eBeastRole.Tank: UIStat[1].Emphasis.SetActive(true); break;
			case eBeastRole.Close: UIStat[0].Emphasis.SetActive(true); break;
			case eBeastRole.Long: UIStat[0].Emphasis.SetActive(true); break;
			case eBeastRole.Fly: { UIStat[2].Emphasis.SetActive(true); UIStat[3].Emphasis.SetActive(true); break; }
		}
	}
}
