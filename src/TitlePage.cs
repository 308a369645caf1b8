using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Allanex.Service;
using UniRx;
using Allanex.Constants;
using UnityEngine.UI;

public class TitlePage : App.Page
{
	protected Scene_Title bind;
	SceneAsset<Scene_Title> mainAsset = new SceneAsset<Scene_Title>("Scene_Title");

	public TitlePage(App app) : base(app)
	{
		mainAsset.GetLoadObservable().DoOnCompleted(bindMainGUI).Subscribe();
	}

	void bindMainGUI()
	{
		bind = mainAsset.Bind;
		{
			bind.UICanvas.worldCamera = App.LobbyCamera;
			App.UI.SetUIRatio();                    // Canvas Ratio
			bind.UIBounds.SetUISafeArea();          // Safe Area
			bind.StartButton.gameObject.SetActive(false);
			bind.CopyRight.SetActive(false);
			bind.InitGO.SetActive(true);
			bind.BlackMask.color = new Color(0.05f, 0.05f, 0.05f, 1.0f);
			bind.BlackMask.gameObject.SetActive(true);
			App.UI.ClearBlackOutScreen();

			// First() limits handling to a single click, so the scene unload and WorldPage
			// creation happen at most once.
			var onStartClick = bind.StartButton.OnClickAsObservable().First().Subscribe(_ =>
			{
				// Sound effects are unmuted just for this cue and then muted again, whatever the
				// mute state was before.
				App.Instance.Sound.Fx.Mute = false;
				App.Sound.Fx.Play(eSFXType.UI, "Title_Start", 0f, false);
				App.Instance.Sound.Fx.Mute = true;
				//	Bgm 
				App.Sound.Bgm.Pause();

				// WorldPage is built only after the title scene has finished unloading.
				mainAsset.GetUnloadObservable().DoOnCompleted(() =>
				{
					new WorldPage(App);

				}).Subscribe();

			});
			OnDisposed.SubscribeOnce(onStartClick.Dispose);
		}


		var gameInit = Observable.FromCoroutine(gameInfoInit).Subscribe();
		OnDisposed.SubscribeOnce(gameInit.Dispose);
	}

	IEnumerator gameInfoInit()
	{
		yield return null;
		AppsFlyerAnalytics appFlyer = App.Instance.Analytics as AppsFlyerAnalytics;
		appFlyer.SendGameRePlayIntervalTimeEvent();
		Allanex.Service.GameService gameService = App.Instance.GameService;
		gameService.Initialize();
		LetsGameBegin();
	}

	protected virtual void LetsGameBegin()
	{
		App.CurrentScene = eScene.Title;
		App.RequestWaitBackkey = 0;
		App.LoadingCurtain.Process = 1f;

		var introcheck = Observable.FromCoroutine(StartIntroAnimation).Subscribe();
		OnDisposed.SubscribeOnce(introcheck.Dispose);
	}

	IEnumerator StartIntroAnimation()
	{
		// Polls once per frame until user data loading finishes; the intro does not start before
		// that.
		while(!UserProperty.IsLoadProcessFinished)
		{
			yield return null;
		}
		yield return new WaitForSecondsRealtime(0.25f);
		bind.InitGO.SetActive(false);
		yield return new WaitForSecondsRealtime(0.1f);
		bind.BlackMask.gameObject.SetActive(false);
		bind.IntroAni.SetBool("StartIntro", true);

		App.Sound.Bgm.Change("Title", 0f, true);
		yield return new WaitForSecondsRealtime(0.25f);

		// Measured from the end of loading, the button shows after 0.25+0.1+0.25 = 0.6 s when
		// Tutorial is 2000 or more; otherwise it appears only at the end, after 0.6+2.4+1.5 = 4.5
		// s.
		if(UserProperty.Tutorial >= 2000)
		{
			bind.StartButton.gameObject.SetActive(true);
		}

		yield return new WaitForSecondsRealtime(2.4f);
		bind.CopyRight.SetActive(true);
		yield return new WaitForSecondsRealtime(1.5f);

		bind.StartButton.gameObject.SetActive(true);
		App.Instance.Analytics.SendEvent(eAnalyticsEventType.Title_Page);
	}

	public override void OnApplicationWakeUp()
	{
		// title 에서는 아무일도 하지 않는다.
	}

	public override void OnApplicationFocusOut()
	{
		// title 에서는 아무일도 하지 않는다.
	}
}
