/*
 * Drives a cooking button as a four-state machine that CheckState derives from the EquipCook cool
 * time, the IsStartCook flag and whether slot 800 holds an item. A click on Ready opens a start
 * popup once 801 and 802 each hold an item; Cooking offers a candy-paid finish or a stop; Finished
 * takes the cooked item out. While cooking, CookingTime runs as a UniRx observable whose
 * subscription is kept in cookCancel, and it refreshes the timer, cost and progress every half
 * second. ReloadInfo repaints the widgets for the current state. isCooking keeps a single timer
 * alive and decides whether CookingTime completes the cook or only repaints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UIEquipMicrowaveButton : MonoBehaviour
{
	public UIEquipMicrowaveButton.MachineState CurrentState
	{
		get;
		set;
	}

	private UIEquip EquipMaster
	{
		get;
		set;
	}

	/// <summary>
	/// Until a master is given, CheckState reports UnableCook. Each click re-derives the state
	/// first, because the cool time may have ended since the last repaint.
	/// </summary>
	public void Initialize(UIEquip master)
	{
		this.EquipMaster = master;
		this.Button.onClick.AddListener(delegate()
		{
			this.CheckState();
			if (this.CurrentState == UIEquipMicrowaveButton.MachineState.Ready)
			{
				if (this.IsEnableCookItems())
				{
					this.ShowStartCookPopup();
				}
			}
			else if (this.CurrentState == UIEquipMicrowaveButton.MachineState.Cooking)
			{
				// QuickCost is the price CookingTime last computed from the remaining time. If the
				// player has too little candy, a popup offering only stop or close is shown
				// instead.
				if (UserProperty.Candy.Value >= this.QuickCost)
				{
					this.ShowQuickCookPopup();
				}
				else
				{
					this.ShowUnableQuickCookPopup();
				}
			}
			else if (this.CurrentState == UIEquipMicrowaveButton.MachineState.Finished)
			{
				EquipData itemInSlot = this.EquipMaster.GetItemInSlot(800);
				this.EquipMaster.PickOutCookedItem(itemInSlot);
				this.ReloadInfo();
			}
		});
		this.ReloadInfo();
	}

	/// <summary>
	/// Each branch sets the masks, texts and cost display for its state. Cooking leaves the
	/// progress bar to CookingTime.
	/// </summary>
	public void ReloadInfo()
	{
		this.CheckState();
		if (this.CurrentState == UIEquipMicrowaveButton.MachineState.Ready)
		{
			this.Process.value = 0f;
			this.Button.image.color = this.ColorReady;
			this.TimeText.gameObject.SetActive(false);
			this.StateText.gameObject.SetActive(true);
			this.StateText.ChangeStringID(1901100);
			this.CloseMask.SetActive(false);
			this.DoingMask.SetActive(false);
			this.FinishedMask.SetActive(false);
			this.CostObj.SetActive(false);
		}
		else if (this.CurrentState == UIEquipMicrowaveButton.MachineState.Cooking)
		{
			this.Button.image.color = this.ColorHide;
			this.TimeText.gameObject.SetActive(true);
			this.StateText.gameObject.SetActive(false);
			this.CloseMask.SetActive(true);
			this.DoingMask.SetActive(true);
			this.FinishedMask.SetActive(false);
			this.CostObj.SetActive(true);
			// While isCooking stays true, repeated repaints during cooking cannot stack a second
			// timer coroutine.
			if (!this.isCooking)
			{
				this.isCooking = true;
				this.cookCancel = Observable.FromCoroutine(new Func<IEnumerator>(this.CookingTime), false).Subscribe();
			}
		}
		else if (this.CurrentState == UIEquipMicrowaveButton.MachineState.Finished)
		{
			this.Process.value = 1f;
			this.Button.image.color = this.ColorReady;
			this.TimeText.gameObject.SetActive(false);
			this.StateText.gameObject.SetActive(true);
			this.StateText.ChangeStringID(1901101);
			this.CloseMask.SetActive(true);
			this.DoingMask.SetActive(false);
			this.FinishedMask.SetActive(true);
			this.CostObj.SetActive(false);
		}
		else if (this.CurrentState == UIEquipMicrowaveButton.MachineState.UnableCook)
		{
			this.Process.value = 0f;
			this.Button.image.color = Color.gray;
			this.TimeText.gameObject.SetActive(false);
			this.StateText.gameObject.SetActive(true);
			this.StateText.ChangeStringID(1901100);
			this.CloseMask.SetActive(false);
			this.DoingMask.SetActive(false);
			this.FinishedMask.SetActive(false);
			this.CostObj.SetActive(false);
		}
	}

	/// <summary>
	/// Order matters. A running cool time wins first. An ended cool time with IsStartCook still set
	/// is completed here through cookComplete. After that, a filled slot 800 means Finished;
	/// otherwise the state is Ready.
	/// </summary>
	private void CheckState()
	{
		if (this.EquipMaster == null)
		{
			this.CurrentState = UIEquipMicrowaveButton.MachineState.UnableCook;
			return;
		}
		if (UserProperty.IsUnderCoolTime(eCoolTime.EquipCook))
		{
			this.CurrentState = UIEquipMicrowaveButton.MachineState.Cooking;
		}
		else if (UserProperty.IsStartCook)
		{
			this.cookComplete();
		}
		else if (this.EquipMaster.GetItemInSlot(800) != null)
		{
			this.CurrentState = UIEquipMicrowaveButton.MachineState.Finished;
		}
		else
		{
			this.CurrentState = UIEquipMicrowaveButton.MachineState.Ready;
		}
	}

	/// <summary>
	/// The first IsFinishedCook call paints the timer before the first half-second wait. The loop
	/// also ends when CurrentState leaves Cooking, as a stop does.
	/// </summary>
	private IEnumerator CookingTime()
	{
		this.isCooking = true;
		this.IsFinishedCook();
		while (this.CurrentState == UIEquipMicrowaveButton.MachineState.Cooking)
		{
			yield return new WaitForSecondsRealtime(0.5f);
			if (this.IsFinishedCook())
			{
				break;
			}
			while (App.Instance.IsPaused)
			{
				yield return null;
			}
		}
		// A natural finish leaves isCooking true and completes the cook. After a stop, isCooking
		// is false and only a repaint follows.
		if (this.isCooking)
		{
			this.cookComplete();
		}
		else
		{
			this.ReloadInfo();
		}
		yield break;
	}

	/// <summary>
	/// Moves to Finished: clears both cooking flags, asks the master to prepare the cooked item,
	/// shows a splash, plays a sound and repaints. It is reached from CheckState, CookingTime and
	/// the quick-finish popup.
	/// </summary>
	private void cookComplete()
	{
		this.TimeText.gameObject.SetActive(false);
		this.CurrentState = UIEquipMicrowaveButton.MachineState.Finished;
		UserProperty.IsStartCook = false;
		this.isCooking = false;
		this.EquipMaster.RequestPrepareCookedItem();
		App.Instance.UI.ShowSplash(App.Instance.Lang.Word(1901112));
		App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_EquipFinishCook", 0f, false);
		this.ReloadInfo();
	}

	/// <summary>
	/// Progress is 1 − remaining / total; 60 s left of 240 gives 0.75. The method returns true once
	/// the remaining time is zero or below.
	/// </summary>
	private bool IsFinishedCook()
	{
		TimeSpan remainCoolTime = UserProperty.GetRemainCoolTime(eCoolTime.EquipCook);
		double EquipLastCookTotalTime = UserProperty.EquipLastCookTotalTime;
		string text = App.Instance.Lang.TimeSecToHHMMSS(remainCoolTime.TotalSeconds);
		this.TimeText.text = text;
		this.QuickCost = GameHost.GameDB.GetCandyForCookTime(remainCoolTime);
		this.Cost.text = string.Format("{0}", this.QuickCost);
		float value = 1f - Convert.ToSingle(remainCoolTime.TotalSeconds / EquipLastCookTotalTime);
		this.Process.value = value;
		return remainCoolTime <= TimeSpan.Zero;
	}

	/// <summary>
	/// Exactly two items are required, one at 801 and one at 802. Any other count shows splash
	/// 1901103 and refuses, and two items at the same place are refused as well.
	/// </summary>
	private bool IsEnableCookItems()
	{
		List<EquipData> list = UserProperty.EquipList.FindAll((EquipData i) => i.Place == 801 || i.Place == 802);
		if (list.Count != 2)
		{
			if (list.Count >= 3)
			{
				this.ShowErrorLog(list);
			}
			App.Instance.UI.ShowSplash(App.Instance.Lang.Word(1901103));
			return false;
		}
		if (list[0].Place == 801 && list[1].Place == 802)
		{
			return true;
		}
		if (list[0].Place == 802 && list[1].Place == 801)
		{
			return true;
		}
		this.ShowErrorLog(list);
		return false;
	}

	/// <summary>
	/// Assumes IsEnableCookItems has already found two items. For example, levels 6 + 7 = 13
	/// against a maximum of 10 returns true.
	/// </summary>
	private bool IsOverMaxLevelCookItems()
	{
		List<EquipData> list = UserProperty.EquipList.FindAll((EquipData i) => i.Place == 801 || i.Place == 802);
		int num = list[0].Level + list[1].Level;
		return num > GameHost.GameDB.EquipItemMaxLevel;
	}

	/// <summary>
	/// When the combined level exceeds the maximum, a warning line naming the maximum goes above
	/// the normal text, and the popup grows from 95 to 140.
	/// </summary>
	private void ShowStartCookPopup()
	{
		App.Localize lang = App.Instance.Lang;
		string text = lang.Word(1901105);
		bool flag = false;
		if (this.IsOverMaxLevelCookItems())
		{
			int equipItemMaxLevel = GameHost.GameDB.EquipItemMaxLevel;
			string arg = string.Format(lang.Word(1901106), equipItemMaxLevel, equipItemMaxLevel);
			text = string.Format("{0}\n{1}", arg, lang.Word(1901105));
			flag = true;
		}
		UIWindowInfo startCook = new UIWindowInfo
		{
			Title = lang.Word(1901100),
			Content = text,
			LBActive = false,
			MBActive = true,
			MBttnText = lang.Word(13),
			MBttnAction = delegate()
			{
			},
			RBActive = true,
			RBttnText = lang.Word(1901107),
			RBttnAction = delegate()
			{
				// isCooking is set before the timer starts, so a repaint in the Cooking state will
				// not start another.
				this.isCooking = true;
				this.CurrentState = UIEquipMicrowaveButton.MachineState.Cooking;
				this.EquipMaster.RequestStartCook();
				this.cookCancel = Observable.FromCoroutine(new Func<IEnumerator>(this.CookingTime), false).Subscribe();
				App.Instance.UI.ShowSplash(App.Instance.Lang.Word(1901104));
			}
		};
		// The back key acts like the middle button, which closes the popup without starting.
		startCook.BackAction = delegate()
		{
			startCook.MBttnAction();
		};
		startCook.WidthSize = 150;
		startCook.HeightSize = ((!flag) ? 95 : 140);
		App.Instance.UI.ShowPopupWindow(startCook);
	}

	/// <summary>
	/// The button is disabled while the popup is open. Every choice re-enables it, the stop choice
	/// through ShowStopCookPopup's own buttons.
	/// </summary>
	private void ShowQuickCookPopup()
	{
		App.Localize lang = App.Instance.Lang;
		UIWindowInfo quickCook = new UIWindowInfo
		{
			Title = lang.Word(1901110),
			Content = lang.Word(1901111),
			ShowCandy = true,
			ResourceAmount = this.QuickCost,
			LBActive = true,
			LBttnText = lang.Word(1901120),
			LBttnAction = delegate()
			{
				this.ShowStopCookPopup();
			},
			UseMargin = true,
			MBActive = true,
			MBttnText = lang.Word(12),
			MBttnAction = delegate()
			{
				this.Button.enabled = true;
			},
			RBActive = true,
			RBttnText = lang.Word(11),
			RBttnAction = delegate()
			{
				// Paying takes the candy, pushes the cool time into the past and disposes the
				// timer, zeroes the display, then lets cookComplete move to Finished.
				UserProperty.Candy.TakeOut(this.QuickCost);
				this.SetCancelCoolTime();
				this.TimeText.text = "00:00";
				this.Cost.text = "0";
				this.Process.value = 1f;
				this.cookComplete();
				this.Button.enabled = true;
			}
		};
		quickCook.BackAction = delegate()
		{
			quickCook.MBttnAction();
		};
		quickCook.WidthSize = 150;
		quickCook.HeightSize = 115;
		this.Button.enabled = false;
		App.Instance.UI.ShowPopupWindow(quickCook);
	}

	private void ShowUnableQuickCookPopup()
	{
		App.Localize lang = App.Instance.Lang;
		UIWindowInfo quickCook = new UIWindowInfo
		{
			Title = lang.Word(1901110),
			Content = lang.Word(1901114),
			ShowCandy = true,
			ResourceAmount = this.QuickCost,
			LBActive = true,
			LBttnText = lang.Word(1901120),
			LBttnAction = delegate()
			{
				this.ShowStopCookPopup();
			},
			MBActive = false,
			RBActive = true,
			RBttnText = lang.Word(10),
			RBttnAction = delegate()
			{
				this.Button.enabled = true;
			}
		};
		quickCook.BackAction = delegate()
		{
			quickCook.RBttnAction();
		};
		quickCook.WidthSize = 150;
		quickCook.HeightSize = 115;
		this.Button.enabled = false;
		App.Instance.UI.ShowPopupWindow(quickCook);
	}

	/// <summary>
	/// Stopping clears both cooking flags, sets Ready, ends the cool time and disposes the timer.
	/// The closing repaint re-derives the state from the cool time and slot 800.
	/// </summary>
	private void ShowStopCookPopup()
	{
		App.Localize lang = App.Instance.Lang;
		UIWindowInfo stopCook = new UIWindowInfo
		{
			Title = lang.Word(1901120),
			Content = lang.Word(1901121),
			LBActive = true,
			LBttnText = lang.Word(1901120),
			LBttnAction = delegate()
			{
				this.isCooking = false;
				this.CurrentState = UIEquipMicrowaveButton.MachineState.Ready;
				App.Instance.UI.ShowSplash(App.Instance.Lang.Word(1901122));
				this.Button.enabled = true;
				UserProperty.IsStartCook = false;
				this.SetCancelCoolTime();
				this.ReloadInfo();
			},
			MBActive = false,
			RBActive = true,
			RBttnText = lang.Word(12),
			RBttnAction = delegate()
			{
				this.Button.enabled = true;
			}
		};
		stopCook.BackAction = delegate()
		{
			stopCook.RBttnAction();
		};
		stopCook.WidthSize = 150;
		stopCook.HeightSize = 100;
		this.Button.enabled = false;
		App.Instance.UI.ShowPopupWindow(stopCook);
	}

	private void SetCancelCoolTime()
	{
		// A finish time one minute before now makes the EquipCook cool time read as over at once.
		UserProperty.CoolTimeFinishDic[eCoolTime.EquipCook] = App.Instance.CurrentTime - TimeSpan.FromMinutes(1.0);
		this.cookCancel.Dispose();
	}

	private void ShowErrorLog(List<EquipData> items)
	{
	}

	public Button Button;

	public Color ColorReady;

	public Color ColorHide;

	public UIStringController StateText;

	public Text TimeText;

	public Slider Process;

	public Text Cost;

	public GameObject CostObj;

	public GameObject CloseMask;

	public GameObject DoingMask;

	public GameObject FinishedMask;

	/// <summary>
	/// The candy price computed by the last IsFinishedCook call.
	/// </summary>
	private int QuickCost;

	private bool isCooking;

	private IDisposable cookCancel;

	public enum MachineState
	{
		Ready,
		Cooking,
		Finished,
		UnableCook
	}
}
