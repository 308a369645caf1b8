/*
 * Builds the world page by loading Scene_World with its lobby and battle sub scenes. When loading
 * completes, it binds their components, hands the binding to GameHost and starts a staged loading
 * coroutine that drives the loading curtain's progress value. A handler on the curtain's finish
 * event runs the post-load work, and this is the only place CurrentScene is set to World.
 * bindMainGUI animates the candy, gold and meat HUD numbers toward their stored values, with one
 * running coroutine per currency. SetOfflineGold credits gold for time spent away and shows a
 * popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class WorldPage : App.Page
{
	private SceneAsset<Scene_World> mainAsset = new SceneAsset<Scene_World>("Scene_World");
    
    /// <summary>
    /// Assigned from mainAsset.Bind in initializeUIs; worldLoading and the currency text coroutines
    /// read it, so they must run only after that assignment.
    /// </summary>
    private Scene_World bind;

    public WorldPage(App app)
        : base(app)
    {
        // Effects stay muted through loading and are unmuted in the subscription that runs after
        // worldLoading finishes.
        App.Instance.Sound.Fx.Mute = true;

        //이벤트 처리가 약간 이상하여 처리 강제.
        App.RequestWaitBackkey += 1;

        //Default Scene_World 고정. 게임 로딩과 동시에 Sub 씬도 불러오는 방식으로 우선 처리.
        mainAsset.GetLoadObservableWithAddLevel("SubScene_Battle", "SubScene_Lobby")
            .DoOnCompleted(() =>
            {
                // Both lookups rely on the keys matching the sub scene names passed to
                // GetLoadObservableWithAddLevel above.
                var laysSubLobby = mainAsset.SubSceneBindObj["SubScene_Lobby"];
                var laysSubBattle = mainAsset.SubSceneBindObj["SubScene_Battle"];

                mainAsset.Bind.Lobby = laysSubLobby.GetComponent<SubScene_Lobby>();
                mainAsset.Bind.Battle = laysSubBattle.GetComponent<SubScene_Battle>();

                // GameHost gets the bind before initializeUIs, because worldLoading reads
                // GameHost.Bind at several steps.
                GameHost.SetBind(mainAsset.Bind);
                initializeUIs();

                laysSubLobby.SetActive(true);
                laysSubBattle.SetActive(true);

                laysSubLobby.transform.position = Vector3.zero;
                laysSubBattle.transform.position = Vector3.zero;
            })
            .Subscribe();

        // mechanim 버그 보상..
        Input.multiTouchEnabled = false;

        App.UI.SetCameraFarClipRestore();
        App.UI.ClearBlackOutScreen();
    }

    public override void OnApplicationFocusOut()
    {
    }

    public override void OnApplicationWakeUp()
    {
        // Wake-ups are ignored until the load-finish handler has set CurrentScene to World, so
        // offline gold is never granted mid-load from here.
        if (App.CurrentScene != eScene.World) return;

        SetOfflineGold();
    }

    private void initializeUIs()
    {
        // The time scale is reset to 1 because the WaitForSeconds steps in worldLoading use scaled
        // time and would not finish at a time scale of 0.
        Time.timeScale = 1.0f;
        this.bind = mainAsset.Bind;

        App.UI.SetUIRatio();
        // The blocker raised here stays up through loading until worldLoading calls DismissBlocker
        // near its end.
        App.UI.CallBlocker(true);
        App.Instance.Analytics.SendTryEnterGameEvent();

        if (!UserProperty.IsOnTutorial)
        {
            App.ADs.InitializeRewardVideo();
        }

        // FromCoroutine emits once, when worldLoading finishes, so this body runs after every
        // loading step, including the final Process of 2.0.
        var disposable = Observable.FromCoroutine(worldLoading).Subscribe(_ =>
        {
            App.OnLobbyPageStarted();

            App.Instance.Sound.Fx.Mute = false;
            UserProperty.AddBeastStackForSleepTime();

            GC.Collect();
        });
        // Disposing the subscription with the page stops the loading coroutine if the page goes
        // away before it completes.
        OnDisposed.SubscribeOnce(disposable.Dispose);

        //로딩이 완료된 후에 수행해야 할 작업들 삽입
        App.LoadingCurtain.OnLoadFXComplete += () =>
        {
			// In tutorial the handler returns here, before offline gold is checked and before
			// RequestWaitBackkey is reset to 0 from the value raised in the constructor.
			App.CurrentScene = eScene.World;
            App.Sound.Bgm.Change("BGM", 0, true);

            if (UserProperty.IsOnTutorial)
            {
                return;
            }

            GameHost.Bind.IAPChecker.CheckIAPService(GameHost.LobbyRuler.ShopIAPPart.ShowIAPSuccess);
            App.Instance.Analytics.SendEvent(eAnalyticsEventType.Success_InGame);
            GameHost.LobbyRuler.ShowAccountLevelUpWindow();
            GameHost.LobbyRuler.ShowNewBeastWindow();

            SetOfflineGold();

            App.RequestWaitBackkey = 0;
        };
    }

    /// <summary>
    /// Each stage sets the curtain's Process, waits 0.05 s and yields a frame after its setup call,
    /// which spreads the heavy setup over frames so the progress bar can redraw. The order is a
    /// dependency chain: bind.Initialize, then the main GUI, then GameHost.Initialize, then beasts,
    /// battle and subscriptions.
    /// </summary>
    private System.Collections.IEnumerator worldLoading()
    {
        App.LoadingCurtain.Process = 0.05f;
        yield return new WaitForSeconds(0.05f);

        if (!UserProperty.IsOnTutorial)
        {
            var checker = GameHost.Bind.GameServiceChecker;
            checker.CheckGameService();
        }

        // hide unvisible ui components
        bind.Lobby.OptionWindow.gameObject.SetActive(false);
        // BeastTrash and MutantMachine start hidden; outside tutorial, unlockFactor shows them
        // again according to account level and quest count.
        GameHost.Bind.Lobby.BeastTrash.gameObject.SetActive(false);
        GameHost.Bind.Lobby.MutantMachine.SetActive(false);

        // 월드 맵의 버그로 보임.. 카메라 클리어 타입의 depth 말고 다른 이유가 있을 수 있음.
        App.BattleCamera.enabled = true;
        App.LobbyCamera.clearFlags = CameraClearFlags.Depth;

        yield return null; // 12.8 이후 업데이트에서 새 캔버스 생성하는 베이스 버그가 생김. 업데이트를 하나 미룸..

        App.LoadingCurtain.Process = 0.1f;
        yield return new WaitForSeconds(0.05f);

        // gameholder bind
        bind.Initialize();
        yield return null;

        App.LoadingCurtain.Process = 0.13f;
        yield return new WaitForSeconds(0.05f);

        //  mainmenu bind
        bindMainGUI();
        yield return null;

        yield return null; // 12.8 이후 업데이트에서 새 캔버스 생성하는 베이스 버그가 생김. 업데이트를 하나 미룸..

        App.LoadingCurtain.Process = 0.15f;
        yield return new WaitForSeconds(0.05f);


        // 개체 생성 시 랜덤이 필요한 경우가 있으므로, 이닛시 랜덤 처리를 할 수 있도록 상점 텍스트들보다 먼저 함수 호출..
        GameHost.Initialize();
        yield return null;

        App.LoadingCurtain.Process = 0.28f;
        yield return new WaitForSeconds(0.05f);

        // beast, icon load
        GameHost.LobbyRuler.LoadBeasts();
        GameHost.LobbyRuler.LateInitialize();
        yield return null;

        App.LoadingCurtain.Process = 0.54f;
        yield return new WaitForSeconds(0.05f);

        GameHost.InitializeBattle();
        yield return null;

        App.LoadingCurtain.Process = 0.68f;
        yield return new WaitForSeconds(0.05f);

        GameHost.InitializeSubscribes();
        yield return null;

        App.LoadingCurtain.Process = 0.7f;
        yield return new WaitForSeconds(0.05f);

        // Traced: i = 2 sets Process 0.72 and activates tab 2, and i = 3 sets 0.73 and activates
        // tab 3. Tab 0 is then activated at 0.82, so the lobby ends on tab 0.
        for (int i = 2; i <= 3; ++i)
        {
            yield return null;
            App.LoadingCurtain.Process = 0.7f + 0.01f * i;
            yield return new WaitForSeconds(0.05f);
            bind.Lobby.MainMenu.RequestActiveTab(i);
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;

        App.LoadingCurtain.Process = 0.82f;
        yield return new WaitForSeconds(0.05f);
        bind.Lobby.MainMenu.RequestActiveTab(0);
        yield return null;

        App.LoadingCurtain.Process = 0.93f;
        yield return new WaitForSeconds(0.05f);
        GameHost.Bind.Lobby.ActiveLockButton();
        yield return null;

        //block한 GUI에 대한 이벤트 처리.
        App.UI.DismissBlocker();
        yield return null;

        GameHost.GameDB.ReloadBuffIcons();
        yield return null;

        GameHost.LobbyRuler.EquipMaster.ShowEquipGuide();
        // The loot gold timer starts from the moment loading reaches this point, not from page
        // construction.
        App.Instance.LastLootGoldTime = App.CurrentTime;

        if (UserProperty.IsOnTutorial)
        {
            App.LoadingCurtain.Process = 0.99f;
            yield return new WaitForSeconds(0.05f);
            bind.Lobby.Tutorial.Initialize();
            yield return null;

            // Both branches end by setting Process to 2.0, beyond the 0.05–0.99 steps used before.
            App.LoadingCurtain.Process = 2.0f;
            yield return null;
        }
        else
        {
            bind.Lobby.Tutorial.DestroyTutorial();
            yield return null;

            unlockFactor();
            yield return null;

            GameHost.Bind.Battle.UISupportFires.SetStateByLoad();
            yield return null;

            bind.Lobby.TutorialCreatorSelector.ShowTutorial();

            GC.Collect();
            yield return new WaitForSeconds(0.1f);
            yield return null;

            App.LoadingCurtain.Process = 2.0f;
            yield return null;
        }
    }

    /// <summary>
    /// Each unlock compares the account level against a threshold from GameDB. For example, level
    /// 12 with a GoldSupportPowerA threshold of 10 enables DropFire. The support fire buttons and
    /// the mutant machine are only ever turned on here, while BeastTrash is set on or off either
    /// way.
    /// </summary>
    private void unlockFactor()
    {
        var level = UserProperty.AccountLevel.Value;
        if (level >= GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerA])
        {
            GameHost.Bind.Battle.UISupportFires.SetActiveButtons(eSupportFire.DropFire, true, false);
        }
        if (level >= GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerB])
        {
            GameHost.Bind.Battle.UISupportFires.SetActiveButtons(eSupportFire.Healer, true, false);
        }
        if (level >= GameHost.GameDB.BattleFuncActiveDic[eBattleItem.GoldSupportPowerC])
        {
            GameHost.Bind.Battle.UISupportFires.SetActiveButtons(eSupportFire.Attacker, true, false);
        }
        if (level >= GameHost.GameDB.BeastDeleteUnlockLevel)
        {
            GameHost.Bind.Lobby.BeastTrash.gameObject.SetActive(true);
        }
        else
        {
            GameHost.Bind.Lobby.BeastTrash.gameObject.SetActive(false);
        }

        // 돌연변이 기계 나오기...
        var mutantCount = UserProperty.GetQuestKnownMutantCount();
        // With no known mutants, the machine keeps the hidden state set earlier in worldLoading.
        if (mutantCount > 0)
        {
            GameHost.Bind.Lobby.MutantMachine.SetActive(true);
        }
    }

    /// <summary>
    /// Holds the value shown on screen, which trails UserProperty.Candy while CandyTextEvent runs.
    /// </summary>
    private long cachedCandy;
    /// <summary>
    /// Eases the shown candy toward the live value. The stop threshold is 5% of the gap when the
    /// coroutine starts, at least 1. For example, shown 1000 and target 2000 give a threshold of
    /// 50: it stops once within 50, then snaps to the exact value and clears inCandyEvent. The
    /// target is reread every frame, but the threshold stays fixed.
    /// </summary>
    private System.Collections.IEnumerator CandyTextEvent()
    {
        double cnt = (cachedCandy - UserProperty.Candy.Value) * 0.05;
        cnt = Math.Abs(cnt);
        cnt = Math.Max(1, cnt);
        float prg = 5.0f;

        while (true)
        {
            if (Math.Abs(cachedCandy - UserProperty.Candy.Value) < cnt)
            {
                cachedCandy = UserProperty.Candy.Value;
                bind.Candy.text = string.Format("{0:#,##0}", cachedCandy);

                inCandyEvent = false;
                yield break;
            }
            yield return null;

            // prg starts at 5 and grows by 10 per real second, so the easing speeds up the longer
            // the animation runs.
            prg += Time.unscaledDeltaTime * 10;
            // Mathf.Lerp works in float and clamps t at 1, so once unscaledDeltaTime * prg reaches
            // 1 the shown value jumps straight to the target.
            cachedCandy = Convert.ToInt64(Mathf.Lerp(cachedCandy, UserProperty.Candy.Value, Time.unscaledDeltaTime * prg));
            bind.Candy.text = string.Format("{0:#,##0}", cachedCandy);

            // While the app is paused the loop holds here, and the shown value stops moving.
            while (App.Instance.IsPaused)
            {
                yield return null;
            }
        }
    }
    private double cachedGold;
    /// <summary>
    /// Steps the shown gold 15% of the remaining gap per frame, rounded, and at least 1 in the
    /// gap's direction. The stop threshold is 1% of the starting gap, rounded, at least 1. For
    /// example, from 0 to 1000 the threshold is 10 and the first steps are 150 and 128, continuing
    /// until the gap is under 10, then it snaps.
    /// </summary>
    private System.Collections.IEnumerator GoldTextEvent()
    {
        double cnt = (cachedGold - UserProperty.Gold.Value) * 0.01;
        cnt = Math.Round(Math.Abs(cnt));
        cnt = Math.Max(1, cnt);

        double count;
        while (true)
        {
            if (Math.Abs(cachedGold - UserProperty.Gold.Value) < cnt)
            {
                cachedGold = UserProperty.Gold.Value;
                bind.Gold.text = App.Lang.Gold(cachedGold, false);
                
                inGoldEvent = false;
                yield break;
            }
            yield return null;

            count = (UserProperty.Gold.Value - cachedGold) * 0.15;
            // Forces each step to a magnitude of at least 1 with the gap's sign. A zero gap never
            // reaches here, because the threshold check above, at least 1, exits first.
            count = count >= 1 ? count : count <= -1 ? count : count > 0 ? 1 : -1;
            cachedGold += Math.Round(count);
            bind.Gold.text = App.Lang.Gold(cachedGold, false);

            while (App.Instance.IsPaused)
            {
                yield return null;
            }
        }
    }
    private long cachedMeat;
    /// <summary>
    /// Same scheme as CandyTextEvent, but prg grows by 30 per second, so meat settles faster.
    /// </summary>
    private System.Collections.IEnumerator MeatTextEvent()
    {
        double cnt = (cachedMeat - UserProperty.Meat.Value) * 0.05;
        cnt = Math.Abs(cnt);
        cnt = Math.Max(1, cnt);
        float prg = 5.0f;

        while (true)
        {
            if (Math.Abs(cachedMeat - UserProperty.Meat.Value) < cnt)
            {
                cachedMeat = UserProperty.Meat.Value;
                bind.Meat.text = string.Format("{0:#,##0}", cachedMeat);

                inMeatEvent = false;
                yield break;
            }
            yield return null;

            prg += Time.unscaledDeltaTime * 30;
            cachedMeat = Convert.ToInt64(Mathf.Lerp(cachedMeat, UserProperty.Meat.Value, Time.unscaledDeltaTime * prg));
            bind.Meat.text = string.Format("{0:#,##0}", cachedMeat);

            while (App.Instance.IsPaused)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Each flag keeps one animation running per currency: the OnChange handler sets it before
    /// starting the coroutine, and the coroutine clears it when it snaps to the final value.
    /// </summary>
    private bool inGoldEvent;
    private bool inCandyEvent;
    private bool inMeatEvent;

    /// <summary>
    /// Stops a second offline reward from being granted and shown while the popup is open; only the
    /// popup's confirm or back action clears it.
    /// </summary>
    private bool isOfflineRewardWindowOpened = false;

    /// <summary>
    /// Cached values are seeded with the current amounts before subscribing, so the first animation
    /// starts from what the screen already shows.
    /// </summary>
    private void bindMainGUI()
    {
        // candy change
        this.cachedCandy = UserProperty.Candy.Value;
        UserProperty.Candy.OnChange.Subscribe(c =>
        {
            if (!inCandyEvent)
            {
                inCandyEvent = true;
                Observable.FromMicroCoroutine(CandyTextEvent).Subscribe();
            }
            // The emitted value is treated as signed, and a negative value is handled as spending.
            if (c < 0)
            {
                this.App.Sound.Fx.Play(eSFXType.UI, "Lobby_SpendCandy");
            }

            GameHost.LobbyRuler.RequestReloadCandyUI();
            GameHost.OnChagedCandy();
        });
        // gold change
        this.cachedGold = UserProperty.Gold.Value;
        UserProperty.Gold.OnChange.Subscribe(g =>
        {
            if (!inGoldEvent)
            {
                inGoldEvent = true;
                Observable.FromMicroCoroutine(GoldTextEvent).Subscribe();
            }
            if (g < 0d)
            {
                App.Sound.Fx.Play(eSFXType.UI, "Lobby_SpendGold");
                // Spent gold becomes experience: g = -300 calls AddExp(300).
                GameHost.AddExp(-g);
            }

            GameHost.LobbyRuler.RequestReloadGoldUI();
        });
        // meat change
        this.cachedMeat = UserProperty.Meat.Value;
        UserProperty.Meat.OnChange.Subscribe(m =>
        {
            if (!inMeatEvent)
            {
                inMeatEvent = true;
                Observable.FromMicroCoroutine(MeatTextEvent).Subscribe();
            }
        });
        // 월드 매인화면 텍스트 삽입 
        bind.Candy.text = $"{UserProperty.Candy.Value:#,##0}";
        bind.Gold.text = App.Lang.Gold(UserProperty.Gold.Value, false);
        bind.Meat.text = $"{UserProperty.Meat.Value:#,##0}";
        bind.Level.text = $"{UserProperty.AccountLevel.Value}";

        //옵션 버튼 처리
        bind.Lobby.Option.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick");
            bind.Lobby.OptionWindow.OpenWindow();
        });
    }

    /// <summary>
    /// Grants gold only when no reward popup is open, tutorial progress is at least 2000 and the
    /// player was away more than 5 minutes. Only the minutes beyond those 5 count: 65 minutes away
    /// passes 60 to GetOfflineGold.
    /// </summary>
    private void SetOfflineGold()
    {
        if (isOfflineRewardWindowOpened) return;

        if (UserProperty.Tutorial < 2000) return;

        var leaveTimeMinus = App.LeaveTime - TimeSpan.FromMinutes(5);
        if (leaveTimeMinus > TimeSpan.Zero)
        {
            var min = leaveTimeMinus.TotalMinutes;
            var gold = GameHost.GameDB.GetOfflineGold(min);
            if (gold <= 0) return;

            // Gold is added and saved before the popup opens, so closing the popup does not affect
            // the reward.
            UserProperty.Gold.Value += gold;
            UserProperty.SaveData(true);

            var lang = App.Instance.Lang;
            var leaveRewardWindow = new UIWindowInfo
            {
                Title = lang.Word(ETcWord.offline_reward),
                Content = lang.Word(ETcWord.offline_reward_result),
                ShowGold = true,
                ResourceAmount = gold,
                LBActive = false,
                MBActive = false,
                RBActive = true,
                RBttnText = lang.Word(ETcWord.confirm),
                RBttnAction = () =>
                {
                    isOfflineRewardWindowOpened = false;
                },
                WidthSize = 150,
                HeightSize = 100,
            };
            // BackAction is assigned after the initializer because it refers to leaveRewardWindow
            // itself. It reuses the confirm action, so the back key also clears the open flag.
            leaveRewardWindow.BackAction = () =>
            {
                leaveRewardWindow.RBttnAction();
            };
            // The flag is set before ShowPopupWindow, so any call made while the popup is showing
            // returns at the first check.
            isOfflineRewardWindowOpened = true;
            App.Instance.UI.ShowPopupWindow(leaveRewardWindow);
        }
    }
}
