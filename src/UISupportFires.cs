/*
 * Manages four support-fire buttons, each tied to a cooldown handler, an enable effect and an
 * emphasis effect at the same index. Setup is lazy: the first SetActiveButtons call runs
 * Initialize, which wires the cooldown finish callbacks and the click handlers. A click on a
 * button that is not cooling broadcasts its own event, starts the cooldown, hides the enable
 * effect, raises the use count and broadcasts the shared event; the finish callback clears the
 * flag and replays the effect. The fourth button also needs enough candy and triggers
 * invincibility.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UISupportFires : MonoBehaviour
{
	public Button[] Buttons;
	public ParticleSystem[] EnableFX;
	public FXDestroySelf[] EmphasisFX;
	public GameObject[] CoolTimeHandlerObjs;
	private UISupportFireCoolTime[] uiCoolTimeHandler;
	/// <summary>
	/// True from a click until that button's cooldown ends, blocking repeat clicks.
	/// </summary>
	private bool[] isClicked;

	private GameObject[] buttonParents;
	private bool isIntialized;

	private Broadcaster.MIC onClickSupportFire1MIC = new Broadcaster.MIC();
	private Broadcaster.MIC onClickSupportFire2MIC = new Broadcaster.MIC();
	private Broadcaster.MIC onClickSupportFire3MIC = new Broadcaster.MIC();
	private Broadcaster.MIC onClickSupportFire4MIC = new Broadcaster.MIC();
	private Broadcaster.MIC onClickSupportFireMIC = new Broadcaster.MIC();

	public Broadcaster OnClickSupportFire1Broadcaster
	{
		get { return onClickSupportFire1MIC.Broadcaster; }
	}

	public Broadcaster OnClickSupportFire2Broadcaster
	{
		get { return onClickSupportFire2MIC.Broadcaster; }
	}

	public Broadcaster OnClickSupportFire3Broadcaster
	{
		get { return onClickSupportFire3MIC.Broadcaster; }
	}

	public Broadcaster OnClickSupportFire4Broadcaster
	{
		get { return onClickSupportFire4MIC.Broadcaster; }
	}

	public Broadcaster OnClickSupportFire
	{
		get { return onClickSupportFireMIC.Broadcaster; }
	}

	private void Initialize()
	{
		// Fixed at four, so Buttons, EnableFX and CoolTimeHandlerObjs need at least four entries.
		isClicked = new bool[4];

		uiCoolTimeHandler = new UISupportFireCoolTime[CoolTimeHandlerObjs.Length];
		for (int i = 0; i < CoolTimeHandlerObjs.Length; i++)
		{
			var ct = CoolTimeHandlerObjs[i].GetComponentInChildren<UISupportFireCoolTime>();
			uiCoolTimeHandler[i] = ct;
		}


		uiCoolTimeHandler[0].Initialize(eCoolTime.BattleAssistA, () => {
			isClicked[0] = false;
			EnableFX[0].gameObject.SetActive(true);
			EnableFX[0].Play();
		});
		uiCoolTimeHandler[1].Initialize(eCoolTime.BattleAssistB, () => {
			isClicked[1] = false;
			EnableFX[1].gameObject.SetActive(true);
			EnableFX[1].Play();
		});
		uiCoolTimeHandler[2].Initialize(eCoolTime.BattleAssistC, () => {
			isClicked[2] = false;
			EnableFX[2].gameObject.SetActive(true);
			EnableFX[2].Play();
		});
		uiCoolTimeHandler[3].Initialize(eCoolTime.BattleAssistD, () => {
			isClicked[3] = false;
			EnableFX[3].gameObject.SetActive(true);
			EnableFX[3].Play();
			// After its cooldown the fourth button checks again whether candy covers the cost.
			CheckInvincibilityButton();
		});

		buttonParents = new GameObject[Buttons.Length];
		for (int i = 0; i < Buttons.Length; i++)
		{
			Transform parent = Buttons[i].transform.parent;
			buttonParents[i] = parent.gameObject;
		}

		var commonMTR = GameHost.Bind.Battle.HUDMaterial;

		// Each of the first three buttons gets its own material copy, so the chroma and brightness
		// set below apply to that button alone.
		Buttons[0].image.material = GameObject.Instantiate(commonMTR);
		Buttons[1].image.material = GameObject.Instantiate(commonMTR);
		Buttons[2].image.material = GameObject.Instantiate(commonMTR);

		Buttons[0].image.material.SetFloat("_Chroma", 0.0f);
		Buttons[1].image.material.SetFloat("_Chroma", 0.0f);
		Buttons[2].image.material.SetFloat("_Chroma", 0.0f);

		Buttons[0].image.material.SetFloat("_Brightness", 0.3f);
		Buttons[1].image.material.SetFloat("_Brightness", 0.3f);
		Buttons[2].image.material.SetFloat("_Brightness", 0.3f);


		Buttons[0].onClick.AsObservable().Subscribe(_ => {
			if (isClicked[0])
				return;

			// The button's own broadcast goes first; the shared one comes after the count changes.
			onClickSupportFire1MIC.Say();
			isClicked[0] = true;
			uiCoolTimeHandler[0].StartCoolTime();
			EnableFX[0].Stop();
			EnableFX[0].Clear();
			EnableFX[0].gameObject.SetActive(false);
			UserProperty.UseSupportFireCount.Value++;
			onClickSupportFireMIC.Say();
		});
		Buttons[1].onClick.AsObservable().Subscribe(_ =>
		{
			if (isClicked[1])
				return;

			onClickSupportFire2MIC.Say();
			isClicked[1] = true;
			uiCoolTimeHandler[1].StartCoolTime();
			EnableFX[1].Stop();
			EnableFX[1].Clear();
			EnableFX[1].gameObject.SetActive(false);
			UserProperty.UseSupportFireCount.Value++;
			onClickSupportFireMIC.Say();
		});
		Buttons[2].onClick.AsObservable().Subscribe(_ => {
			if (isClicked[2])
				return;

			onClickSupportFire3MIC.Say();
			isClicked[2] = true;
			uiCoolTimeHandler[2].StartCoolTime();
			EnableFX[2].Stop();
			EnableFX[2].Clear();
			EnableFX[2].gameObject.SetActive(false);
			UserProperty.UseSupportFireCount.Value++;
			onClickSupportFireMIC.Say();
		});
		Buttons[3].onClick.AsObservable().Subscribe(_ => {
			// Candy is checked before the cooldown flag, and the effect runs through InGameAffect.
			bool usable = IsUsableInvincibility();
			if (!usable)
				return;

			if (isClicked[3])
				return;

			inGameAffect.Invincibility();
			onClickSupportFire4MIC.Say();

			isClicked[3] = true;
			uiCoolTimeHandler[3].StartCoolTime();
			EnableFX[3].Stop();
			EnableFX[3].Clear();
			EnableFX[3].gameObject.SetActive(false);
			UserProperty.UseSupportFireCount.Value++;
			onClickSupportFireMIC.Say();
		});

		isIntialized = true;
        // Kept here because the fourth click handler and CheckInvincibilityButton read these.
        inGameAffect = InGameAffect.Instance;

        slider = CoolTimeHandlerObjs[3].GetComponent<Slider>();

		// The fourth button's holder starts hidden until SetActiveButtons shows it.
		Buttons[3].gameObject.transform.parent.gameObject.SetActive(false);
	}

	public void SetActiveButtons(eSupportFire type, bool isActive, bool activeEmphasis = false)
	{
		if (!isIntialized)
			Initialize();

		// The eSupportFire value indexes buttonParents and both effect arrays directly.
		int index = (int)type;

		buttonParents[index].SetActive(isActive);

		// Emphasis plays the highlight and restarts the enable effect even when the button is
		// being hidden.
		if (activeEmphasis)
		{
			EmphasisFX[index].Play();
			EnableFX[index].gameObject.SetActive(true);
			EnableFX[index].Play();
		}
	}

	/// <summary>
	/// Reads isClicked and the handlers, so Initialize must already have run through
	/// SetActiveButtons.
	/// </summary>
	public void SetStateByLoad()
	{
		eCoolTime[] coolTimeTypes = new eCoolTime[] {
			eCoolTime.BattleAssistA,
			eCoolTime.BattleAssistB,
			eCoolTime.BattleAssistC,
			eCoolTime.BattleAssistD
		};

		for (int i = 0; i < coolTimeTypes.Length; i++)
		{
			var type = coolTimeTypes[i];
			var remainTime = UserProperty.GetRemainCoolTime(type);

			// A cooldown still running at load resumes as clicked, through StartCoolTime(true); a
			// cooldown that has ended shows the ready effect.
			if (remainTime > TimeSpan.Zero)
			{
				isClicked[i] = true;
				uiCoolTimeHandler[i].StartCoolTime(true);
				EnableFX[i].gameObject.SetActive(false);
			}
			else
			{
				EnableFX[i].gameObject.SetActive(true);
				EnableFX[i].Play();
			}
		}
	}

	public bool IsUsableInvincibility()
	{
		// Usable when candy is at least the cost, e.g. 50 candy against a cost of 50 passes.
		bool usable = UserProperty.Candy.Value >= GameHost.GameDB.InvincibilityCost;
		return usable;
	}

    private InGameAffect inGameAffect;
    private Slider slider;

    public void CheckInvincibilityButton()
	{
		bool usable = IsUsableInvincibility();
		Buttons[3].interactable = usable;
		// The fourth cooldown slider is set to full or empty to show whether the player can afford
		// it.
		slider.value = usable ? 1 : 0;
	}
}
