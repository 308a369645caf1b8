/*
 * Central UI front end for a Unity scene: it spawns pooled floating numbers for heals and damage,
 * toggles the blocker and the screen mask, and shows modal popup windows. Popups go through a
 * single queue whose head is always the window on screen; each popup wires its buttons and a
 * back-key handler, and on close it shows the next queued popup. The fade helpers wrap coroutine
 * animations in UniRx observables that disable every GraphicRaycaster and raise
 * App.RequestWaitBackkey while a fade runs. Initialize must run before any pop message or popup
 * call, because those read the App reference it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UnityEngine.UI;

public class UIService : MonoBehaviour
{
	#region Public Fields

	public UnityEngine.UI.CanvasScaler[] UIServiceCanvasScalers;
	public UISplash Splash;
	public UIPopMsg PopMsg;
	public UIWindowElement PopupWindow; // new popup 시스템
	public UIBlocker Blocker;

	public GameObject ScreenMask;

	#endregion


	#region Private Fields

	private App App;
	/// <summary>
	/// Holds every requested popup; the head is the one currently displayed, so Peek and Dequeue in
	/// the close path always refer to the visible window.
	/// </summary>
	private Queue<UIWindowInfo> popupWindowQueue = new Queue<UIWindowInfo>();

	private Color criColor;
	private Color skillColor;

	/// <summary>
	/// Per-language triple of exit-window title, message and cancel label; languages without an
	/// entry fall back to English.
	/// </summary>
	private Dictionary<SystemLanguage, string[]> gameExitText;

	#endregion
	
	#region Callbacks

	/// <summary>
	/// Runs when Unity creates the component, so the colors and fallback texts exist before
	/// Initialize.
	/// </summary>
	public UIService()
	{
		criColor = new Color(221.0f / 255.0f, 86.0f / 255.0f, 86.0f / 255.0f);
		skillColor = new Color(75.0f / 255.0f, 188.0f / 255.0f, 198.0f / 255.0f);

		gameExitText = new Dictionary<SystemLanguage, string[]>
		{
			{ SystemLanguage.Korean, new[] { "게임 종료", "게임을 종료하시겠습니까?", "취소" } },
			{ SystemLanguage.English, new[] { "Exit Game", "Do you want to exit game?", "Cancel" } }
		};
	}

	// for initial setting.
	public void	Initialize()
	{
		// Caches App.Instance here, so every method that uses App depends on this call having run
		// first.
		this.App = App.Instance;
		this.PopMsg.Initialize();
		this.Splash.Initialize();
	}

	#region popup Msg
	public void ShowHealPopMsg (float healAmount, Vector3 hitPos)
	{
		// Crowding shortens the lifetime: at most 20 active messages give 0.2 s, more give 0.1 s.
		float liftTime = PopMsg.ActiveCount <= 20 ? 0.2f : 0.1f;
		if (PopMsg.isBusy) return;
		// Amounts below 1, including zero and negatives, are shown as 1 so a heal never reads as
		// 0.
		if (healAmount < 1) healAmount = 1;
		ShowPopMsg (App.Lang.Unit(Math.Round(healAmount)), 0.75f, Color.green, hitPos, ePopMsgMoveType.Up, layer:0, lifeTime:liftTime); 
	}

	public void ShowDmgPopMsg (float damage,Vector3 hitPos)
	{
		float liftTime = PopMsg.ActiveCount <= 20 ? 0.2f : 0.1f;
		if (PopMsg.isBusy) return;
		// Example: 12.3 becomes 12.8 and Math.Round gives 13.
		damage += 0.5f;//반올림
		// Random.value lies in [0,1], so x shifts by between -1.08 and +0.72 and y by between 1
		// and 2.5, which keeps numbers from stacking on one point.
		hitPos.x += (UnityEngine.Random.value - 0.6f) * 1.8f;
		hitPos.y += (1 + UnityEngine.Random.value * 1.5f);

		ShowPopMsg (App.Lang.Unit(Math.Round(damage)),0.75f,Color.white, hitPos, ePopMsgMoveType.Up, layer:0, lifeTime:liftTime);
	}

	public void ShowSkillDmgPopMsg (float damage, Vector3 hitPos)
	{
		// Skill numbers skip the isBusy check; they are dropped only when more than 20 are active,
		// and they live longer (0.3 s up to 15 active, 0.2 s otherwise).
		float liftTime = PopMsg.ActiveCount <= 15 ? 0.3f : 0.2f;
		if (PopMsg.ActiveCount > 20) return;
		damage += 0.5f;//반올림
		hitPos.x += (UnityEngine.Random.value - 0.6f) * 1.8f;
		hitPos.y += (1 + UnityEngine.Random.value * 1.5f);

		ShowPopMsg (App.Lang.Unit(Math.Round(damage)),1.0f,skillColor, hitPos, ePopMsgMoveType.Up, layer:0, lifeTime:liftTime);
	}

	public void ShowCriDmgPopMsg (float damage,Vector3 hitPos)
	{
		float liftTime = PopMsg.ActiveCount <= 20 ? 0.2f : 0.1f;
		if (PopMsg.isBusy) return;
		damage += 0.5f;//반올림
		hitPos.x += (UnityEngine.Random.value - 0.6f) * 1.8f;
		hitPos.y += (1 + UnityEngine.Random.value * 1.5f);

		// Critical hits use a larger font, criColor and half the move speed so they stand out.
		ShowPopMsg (App.Lang.Unit(Math.Round(damage)),1.0f,criColor, hitPos, ePopMsgMoveType.Up, layer:0, lifeTime:liftTime,moveSpeed:0.5f);
	}

	/// <summary>
	/// Takes an element from the PopMsg pool, styles and positions it, then returns it to the pool
	/// once its text event fires. The default layer is 5, while every damage and heal helper passes
	/// 0.
	/// </summary>
	public void ShowPopMsg (string msgText, float fontSize, Color fontColor, Vector2 popPos, ePopMsgMoveType moveType, int layer = 5, float lifeTime = 1.0f, float moveSpeed = 1f)
	{
		UIPopupMsgElement pop = PopMsg.ShowPopMsg (msgText);
		pop.FontSize = fontSize;
		pop.FontColor = fontColor;
		pop.transform.position = popPos;
		pop.MoveSpeed = moveSpeed;
		pop.LifeTime = lifeTime;
		pop.Layer = layer;
		pop.gameObject.SetActive (true);
		// Above 20 active messages new ones no longer move, which limits motion on screen.
		if (PopMsg.ActiveCount > 20) moveType = ePopMsgMoveType.Stop;

		pop.TextShowEvent (moveType).Subscribe (_ => 
		{
			// When the pool is busy the element is returned at once; otherwise it fades out first,
			// without disabling raycasters, and is returned after the fade completes.
			if (PopMsg.isBusy)
			{
				pop.gameObject.SetActive (false);
				this.PopMsg.PushPopMsg (pop);
			}
			else
			{
				this.FadeOutWindow (pop.gameObject,36,false).Subscribe (end => {
					this.PopMsg.PushPopMsg (pop);
				});
			}
		});
	}
	#endregion

	public void CallBlocker(bool useIndicator = true)
	{
		Blocker.ShowBlocker(useIndicator);
	}

	public void DismissBlocker()
	{
		Blocker.HideBlocker();
	}

	public void MakeBlackOutScreen()
	{
		ScreenMask.SetActive(true);
	}

	public void ClearBlackOutScreen()
	{
		ScreenMask.SetActive(false);
	}


	public void ShowSplash(string spText)
	{
		Splash.ShowSplash(spText);
	}
	public void ShowSplash(string spText, Sprite icon)
	{
		Splash.ShowSplash(spText, icon);
	}

	public void ShowPopupWindow(UIWindowInfo popupInfo)
	{
		// Shows at once if nothing is queued or the window is hidden; otherwise the request only
		// waits in the queue.
		if(popupWindowQueue.Count == 0 || (popupWindowQueue.Count > 0 && !PopupWindow.gameObject.activeSelf))
		{

			// The popup is enqueued before display so it becomes the queue head that close will
			// dequeue.
			popupWindowQueue.Enqueue(popupInfo);
			PopupWindow.SetText(popupInfo);

			var disposer = new List<System.IDisposable>();

			// backKey is true when called from the back-key handler. In that case the Pop is
			// skipped; button closes pop the handler pushed at 226 themselves.
			Action<bool> close = (backKey) =>
			{
				if (backKey == false)
					App.BackKeyExecute.Pop();

				PopupWindow.gameObject.SetActive(false);
				App.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowClose", 0);
				popupWindowQueue.Dequeue();
				if(popupWindowQueue.Count > 0)
				{
					// The queue is cleared before the recursive call so that Count is 0 and the
					// first pending popup is shown at once and enqueued as the new head. The rest
					// are then re-enqueued behind it in their original order.
					var pending = popupWindowQueue.ToArray();
					popupWindowQueue.Clear();
					ShowPopupWindow(pending[0]);
					for (int j = 1; j < pending.Length; j++)
						popupWindowQueue.Enqueue(pending[j]);
				}
					
				// Disposes only this popup's button subscriptions, since disposer is local to this
				// call; the recursive show above has already built its own list.
				for (int i = 0; i < disposer.Count; i++)
					disposer[i].Dispose();

				GameHost.LobbyRuler.RequestBeastTouchEnable();

			};

			//LButton
			if (PopupWindow.LBttnAction != null)
			{
				// First() makes each button fire once per opening, so a double tap cannot close
				// the window twice.
				var d = PopupWindow.LButton.OnClickAsObservable().First().Subscribe(x =>
				{
					PopupWindow.LBttnAction();
					close(false);
				});
				disposer.Add(d);
			}

			//MButton
			if (PopupWindow.MBttnAction != null)
			{
				var d = PopupWindow.MButton.OnClickAsObservable().First().Subscribe(x =>
				{
					PopupWindow.MBttnAction();
					close(false);
				});
				disposer.Add(d);
			}

			// RButton
			if (PopupWindow.RBttnAction != null)
			{
				var d = PopupWindow.RButton.OnClickAsObservable().First().Subscribe(x =>
				{
					PopupWindow.RBttnAction();
					close(false);
				});
				disposer.Add(d);
			}

			// The back key runs popupInfo.BackAction, so every popupInfo passed in needs a
			// non-null BackAction.
			App.BackKeyExecute.Push(() =>
				{
					App.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick", 0);
					popupInfo.BackAction();
					close(true);
				});

			App.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen", 0);
			PopupWindow.transform.parent.gameObject.SetActive(true);
			PopupWindow.gameObject.SetActive(true);
			// Lobby touch input is disabled while a popup is open and re-enabled in close.
			GameHost.LobbyRuler.RequestBeastTouchDisable();
		}
		else
		{
			popupWindowQueue.Enqueue(popupInfo);
		}
	}

	public void ShowGameExitWindow(Action backAction)
	{
		//Can't quit app in iOS
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return;
		}

		SystemLanguage targetLanguage = Application.systemLanguage;
		if(!gameExitText.ContainsKey(targetLanguage))
		{
			targetLanguage = SystemLanguage.English;
		}

		if (App.Lang != null)
		{
			// When App.Lang exists, the fallback table entry is overwritten in place with
			// localized words, so later calls reuse those texts.
			gameExitText[targetLanguage][0] = App.Lang.Word(99000000);
			gameExitText[targetLanguage][1] = App.Lang.Word(99000001);
			gameExitText[targetLanguage][2] = App.Lang.Word(13);
		}

		UIWindowInfo GameExitWindowInfo = new UIWindowInfo()
		{
			Title = gameExitText[targetLanguage][0],
			Content = gameExitText[targetLanguage][1],

			IsQuitGameWindow = true,

			LBttnText = gameExitText[targetLanguage][0],
			LBActive = true,
			LBttnAction = () => 
			{
				Application.Quit();
			},

			RBActive = true,
			RBttnText = gameExitText[targetLanguage][2],
			RBttnAction = backAction,

			BackAction = backAction,
			WidthSize = 150,
			HeightSize = 95
		};
		ShowPopupWindow(GameExitWindowInfo);
	}

	public void CloseQuitGameWindow()
	{
		// Only acts when the visible head popup is the exit window. The right-button click runs
		// the same handler as a tap, which means backAction followed by close.
		if(popupWindowQueue.Count > 0)
		{
			var popup = popupWindowQueue.Peek();
			if(PopupWindow.gameObject.activeSelf && popup.IsQuitGameWindow)
			{
				PopupWindow.RButton.onClick.Invoke();
			}
		}
	}

	public void	ShowNetworkFailPopup(Action onRetry, Action onIgnore)
	{
		var h = App.Instance.Lang;
		UIWindowInfo error = new UIWindowInfo()
		{
			Title = h.Word(99000991),
			Content = h.Word(99000020),
			LBActive = true,
			LBttnText = h.Word(99000981),
			LBttnAction = () => { onIgnore(); },
			MBActive = false,
			RBActive = true,
			RBttnText = h.Word(99000980),
			RBttnAction = () => { onRetry(); },
			WidthSize = 150,
			HeightSize = 100
		};
		// The back key behaves as Retry. The lambda reads RBttnAction when the key is pressed, not
		// when the popup is built.
		error.BackAction = () => { error.RBttnAction(); };

		App.Instance.UI.ShowPopupWindow(error);
	}

	public void ShowOneButtonPopup(string title, string content, string button, Action onClose, bool isShowButtonOnlyForAndroid, int width = 160, int height = 100)
	{
		// The blocker is raised with no indicator; each close path (button or back key) dismisses
		// it before calling onClose.
		CallBlocker(false);

		UIWindowInfo errorWindow = new UIWindowInfo()
		{
			Title = title,
			Content = content,
			UseMargin = false,
			MBActive = false,
			RBActive = false
		};

		if (isShowButtonOnlyForAndroid)
		{
			// On any platform other than iPhone the button is shown; on iPhone the popup has no
			// button and can only be closed with the back key.
			if (Application.platform != RuntimePlatform.IPhonePlayer)
			{
				errorWindow.LBActive = true;
				errorWindow.LBttnText = button;
				errorWindow.LBttnAction = () =>
				{
					DismissBlocker();
					onClose();
				};
			}
			else
			{
				errorWindow.LBActive = false;
			}
		}
		else
		{
			// Without the Android-only flag, the button appears only when a label is given. A null
			// or empty label means back-key close only.
			if (!string.IsNullOrEmpty(button))
			{
				errorWindow.LBActive = true;
				errorWindow.LBttnText = button;
				errorWindow.LBttnAction = () =>
				{
					DismissBlocker();
					onClose();
				};
			}
			else
			{
				errorWindow.LBActive = false;
			}
		}
		errorWindow.WidthSize = width;
		errorWindow.HeightSize = height;
		errorWindow.BackAction = () => { DismissBlocker(); onClose(); };

		ShowPopupWindow(errorWindow);
	}

	public void ShowPushConsentResult(bool forceAgree = false)
	{
		// Only Korean devices get the splash; the title is filled with the current year, month and
		// day, and the content depends on forceAgree or the stored push setting.
		if (PhoneInfo.Language == eLang.KR)
		{
			string title = "{0}년 {1}월 {2}일\n [세계괴수전쟁] 푸시 알림 수신 동의";
			string content = " {0}되었습니다.";

			DateTime now = DateTime.Now;
			title = string.Format(title, now.Year, now.Month, now.Day);
			if (forceAgree || UserProperty.PushNotice)
			{
				content = string.Format(content, "처리");
			}
			else
			{
				content = string.Format(content, "거부");
			}

			var spawnText = title + content;
			ShowSplash(spawnText);
		}
	}

	public void ShowRatePopup()
	{
		// Once the user has rated or declined, the popup never appears again.
		if (UserProperty.DidRating == true)
		{
			return;
		}          
		var h = App.Lang;
		CallBlocker(false);

		// "Remind" only drops the blocker, and DidRating stays false, so the next call shows the
		// popup again.
		Action onRemind = () =>
		{
			DismissBlocker();
		};
		
		// Declining and rating both mark DidRating and save the config, which ends future prompts.
		Action onDeclined = () =>
		{
			UserProperty.DidRating = true;
			PhoneInfo.SetCurrentConfigData();
			DismissBlocker();
		};
		
		Action onRated = () =>
		{
			UserProperty.DidRating = true;
			PhoneInfo.SetCurrentConfigData();
			DismissBlocker();
		};

		string androidAppUrl = "market://details?id=com.example.worldbeastwar";
		UIWindowInfo rateWindow = new UIWindowInfo()
		{
			Title = h.Word(99000100),
			Content = h.Word(99000101),
			UseMargin = true,
			LBActive = true,
			LBttnText = h.Word(99000110),
			LBttnAction = () => { onRemind(); },
			MBActive = true,
			MBttnText = h.Word(99000111),
			MBttnAction = () => { onDeclined(); },
			RBActive = true,
			RBttnText = h.Word(99000112),
			RBttnAction = () => { onRated(); Application.OpenURL(androidAppUrl); },
			WidthSize = 150,
			HeightSize = 90
		};
		// The back key counts as "remind".
		rateWindow.BackAction = () => { rateWindow.LBttnAction(); };


		ShowPopupWindow(rateWindow);
	}
	
	public void ShowCheckDataPopup(Action onRetry)
	{
		// The blocker is cleared first so this error popup can be tapped.
		DismissBlocker();

		Dictionary<SystemLanguage, string[]> warning = new Dictionary<SystemLanguage, string[]>
		{
			{ SystemLanguage.Korean, new[] { "게임 데이터 오류", "게임 데이터에 문제가 있습니다.\n게임을 다시 설치해주세요.", "게임종료", "다시시도", "문의하기" } },
			{ SystemLanguage.English, new[] { "Invalid Game Data", "Something wrong to load game data.\nReinstall App, please.", "Quit", "Try Again", "Ask" } }
		};

		SystemLanguage targetLang = Application.systemLanguage;
		if(!warning.ContainsKey(targetLang))
		{
			targetLang = SystemLanguage.English;
		}

		UIWindowInfo errorWindow = new UIWindowInfo()
		{
			Title = warning[targetLang][0],
			Content = warning[targetLang][1],

			LBttnText = warning[targetLang][2],
			LBActive = true,
			LBttnAction = () => 
			{
				// Quit opens the exit window, and that window's cancel or back reopens this popup
				// with the same onRetry. The user keeps circling between the two until they retry
				// or quit.
				ShowGameExitWindow(() => { ShowCheckDataPopup(onRetry); });
			},
			UseMargin = true,
			MarginPos = 1,

			MBActive = false,
			RBActive = true,
			RBttnText = warning[targetLang][3],
			RBttnAction = () => {
				onRetry();
			},

			BackAction = () => { ShowGameExitWindow(() => { ShowCheckDataPopup(onRetry); }); },
			WidthSize = 155,
			HeightSize = 100
		};

		// Resets the wait counter that the fade helpers increment and decrement, so a fade left
		// pending cannot keep the back key blocked.
		App.RequestWaitBackkey = 0;
		ShowPopupWindow(errorWindow);
	}

	public IObservable<Unit> FadeInWindow(GameObject window, float speed = 16, bool needBlock = true)
	{
		// Lazy: nothing fades until someone subscribes. The observable emits one Unit and
		// completes when the coroutine ends, and disposing it cancels the coroutine.
		IObservable<Unit> ret = UniRx.Observable.Create<Unit>(observer =>
		{
			// 서브 윈도우에서 다시 메인 윈도우로 이동 시 발생되는 Raycast Disable 이슈 해결을 위해 추가
			UnityEngine.UI.GraphicRaycaster[] AllRaycasters = null;
			if(needBlock)
			{
				// Raycasters are disabled for the whole fade so input cannot hit half-visible
				// windows. Only those found at the start are re-enabled, and the null check skips
				// any destroyed meanwhile.
				AllRaycasters = FindObjectsOfType<UnityEngine.UI.GraphicRaycaster>();
				for (int i = 0; i < AllRaycasters.Length; i++)
				{
					AllRaycasters[i].enabled = false;
				}
			}
			
			// Counts running fades, and the blocking rules live elsewhere in App; each increment
			// here is matched by the decrement at completion.
			App.RequestWaitBackkey += 1;

			FadeInWindow fw = new FadeInWindow(window);
			var fadeInCancel = Observable.FromMicroCoroutine(fw.UIPlayFadeIn).Subscribe(_ =>
			{
				if (needBlock)
				{
					for (int i = 0; i < AllRaycasters.Length; i++)
					{
						if (null != AllRaycasters[i])
						{
							AllRaycasters[i].enabled = true;
						}
					}
				}
				
				App.RequestWaitBackkey -= 1;
				
				observer.OnNext(Unit.Default);
				observer.OnCompleted();
			});

			return Disposable.Create(() =>
			{
				fadeInCancel.Dispose();
			});
		});
		return ret;
	}
	public IObservable<Unit> FadeOutWindow(GameObject window, float speed = 24, bool needBlock = true)
	{
		IObservable<Unit> ret = UniRx.Observable.Create<Unit>(observer =>
		{
			// 서브 윈도우에서 다시 메인 윈도우로 이동 시 발생되는 Raycast Disable 이슈 해결을 위해 추가
			UnityEngine.UI.GraphicRaycaster[] AllRaycasters = null;
			if(needBlock)
			{
				AllRaycasters = FindObjectsOfType<UnityEngine.UI.GraphicRaycaster>();
				for (int i = 0; i < AllRaycasters.Length; i++)
				{
					AllRaycasters[i].enabled = false;
				}
			}
			
			App.RequestWaitBackkey += 1;

			// Unlike the fade-in above, this passes speed through; the pop-message path calls it
			// with 36.
			FadeOutWindow fw = new FadeOutWindow(window, speed);
			var fadeOutCancel = Observable.FromMicroCoroutine(fw.UIPlayFadeOut).Subscribe(_ =>
			{
				if (needBlock)
				{
					for (int i = 0; i < AllRaycasters.Length; i++)
					{
						if (null != AllRaycasters[i])
						{
							AllRaycasters[i].enabled = true;
						}
					}
				}
				
				App.RequestWaitBackkey -= 1;
				
				observer.OnNext(Unit.Default);
				observer.OnCompleted();
			});
			return Disposable.Create(() =>
			{
				fadeOutCancel.Dispose();
			});
		});
		return ret;
	}

	public void SetUIRatio()
	{
		// One match value is applied first to this service's own scalers and then to every
		// CanvasScaler in the scene, except the loading curtain's.
		float matchValue = PhoneInfo.ScreenMatchValue;
		for (int i = 0; i < UIServiceCanvasScalers.Length; i++)
		{
			UIServiceCanvasScalers[i].matchWidthOrHeight = matchValue;
		}

		// Canvas Scaler 가 Attached 된 UI 의 UI Ratio 를 동일하게 설정 (Loading UI 제외)
		CanvasScaler[] allScalers = FindObjectsOfType<CanvasScaler>();
		for (int i = 0; i < allScalers.Length; i++)
		{
			if (allScalers[i] == App.Instance.LoadingCurtainCanvasScaler)
			{
				continue;
			}

			allScalers[i].matchWidthOrHeight = matchValue;
		}
	}

	public void SetCameraFarClipCrop()
	{
		// Crops the lobby camera to a far plane of 6 units; SetCameraFarClipRestore puts back 50.
		App.LobbyCamera.farClipPlane = 6f;
	}

	public void SetCameraFarClipRestore()
	{
		App.LobbyCamera.farClipPlane = 50f;
	}

	#endregion
}

/// <summary>
/// Fades every Image and Text under a window from alpha 0 up to the colors they had when this
/// object was built.
/// </summary>
public class FadeInWindow
{
	private GameObject fadeInWindow;

	private Dictionary<Image, Color> finalImgColorDic;
	private Dictionary<Text, Color> finalTxtColorDic;

	private Image[] images;
	private Text[] texts;
	private float fadeInSpeed = 8f;

	public FadeInWindow(GameObject window, float speed = 8)
	{
		fadeInWindow = window;
		fadeInSpeed = speed;
	
		// The current colors are captured as fade targets, so the constructor must run while the
		// window shows its final colors. StartOpenUI is broadcast to each child that has one.
		images = fadeInWindow.GetComponentsInChildren<Image>();
		texts = fadeInWindow.GetComponentsInChildren<Text>();

		finalImgColorDic = new Dictionary<Image, Color>();
		finalTxtColorDic = new Dictionary<Text, Color>();

		foreach (Image image in images)
		{
			finalImgColorDic.Add(image, image.color);
			image.gameObject.BroadcastMessage("StartOpenUI", SendMessageOptions.DontRequireReceiver);
		}
		foreach (Text text in texts)
		{          
			finalTxtColorDic.Add(text, text.color);
			text.gameObject.BroadcastMessage("StartOpenUI", SendMessageOptions.DontRequireReceiver);
		}
	}

	public IEnumerator UIPlayFadeIn()
	{
		// The window is activated and every alpha zeroed before the first frame, so it never
		// flashes at full opacity.
		fadeInWindow.SetActive(true);
		foreach (Image image in images)
		{
			Color color = finalImgColorDic[image];
			color.a = 0;
			image.color = color;
		}
		foreach (Text text in texts)
		{
			Color color = finalTxtColorDic[text];
			color.a = 0;
			text.color = color;
		}

		bool animationFinishCondition = false;
		// Each frame closes a fraction unscaledDeltaTime*speed of the remaining gap: at speed 8
		// and 60 fps that is about 13%. Unscaled time keeps it running while Time.timeScale is 0.
		while (!animationFinishCondition)
		{
			bool isPlaying = true;

			foreach (Image image in images)
			{
				image.color = Color.Lerp(image.color, finalImgColorDic[image], Time.unscaledDeltaTime * fadeInSpeed);

				float checkAlpha = finalImgColorDic[image].a - image.color.a;
				// The loop ends once every image is within one frame's delta of its target alpha.
				// Texts are not checked, and with no images it ends after one frame.
				if (checkAlpha > Time.unscaledDeltaTime)
				{
					isPlaying = false;
				}
			}
			foreach (Text text in texts)
			{ 
				text.color = Color.Lerp(text.color, finalTxtColorDic[text], Time.unscaledDeltaTime * fadeInSpeed);
			}
			animationFinishCondition = isPlaying;
			yield return null;
		}

		// Snaps everything to the exact targets, since the lerp alone only comes close, and
		// broadcasts FinishOpenUI.
		ApplyFinalColor();
		fadeInWindow = null;
	}
	/// <summary>
	/// Also usable without the coroutine, to jump straight to the final state; images and texts
	/// must already have been collected by the constructor.
	/// </summary>
	public void ApplyFinalColor()
	{
		foreach (Image image in images)
		{
			image.color = finalImgColorDic[image];
			image.gameObject.BroadcastMessage("FinishOpenUI", SendMessageOptions.DontRequireReceiver);
		}
		foreach (Text text in texts)
		{
			text.color = finalTxtColorDic[text];
			text.gameObject.BroadcastMessage("FinishOpenUI", SendMessageOptions.DontRequireReceiver);
		}
	}
}
