/*
 * Static hub for the battle scene: it holds one shared instance of each battle subsystem, the
 * pooled effects and items, and the broadcasters others subscribe to, and routes damage, healing,
 * loot, experience and stage changes between them. Calls must come in order: SetBind, since most
 * code here reads Bind.Battle; Initialize, which caches scene components, builds the pools and
 * initializes the subsystems; InitializeSubscribes, which needs those cached components; then
 * InitializeBattle for the current stage. StageChange moves to another stage behind StageChanger's
 * curtain and fires the stage-clear broadcast the subsystems listen to. Troop effect and missile
 * pools exist in three map-theme variants picked on each access.
 */
using UnityEngine;
using UnityEngine.Purchasing;

using System;
using System.Collections.Generic;

public static class GameHost
{
    /// <summary>
    /// Shared data and buff state read by loot, stamina, speed-up and experience code below. Unlike
    /// most subsystem fields here it is not readonly, so it can be replaced.
    /// </summary>
    public static GameData GameDB = new GameData();

    public readonly static GameScreen GameScreen = new GameScreen();

    public readonly static LobbyRuler LobbyRuler = new LobbyRuler();

    public readonly static BattleLaneHandler BattleLaneHandler = new BattleLaneHandler();

    public readonly static BattleBeastGenerator BattleBeastGenerator = new BattleBeastGenerator();

    public readonly static BattleBeastScaler BattleBeastScaler = new BattleBeastScaler();

    public readonly static BattleWreckGenerator BattleWreckGenerator = new BattleWreckGenerator();

    public readonly static BattleBossGenerator BattleBossGenerator = new BattleBossGenerator();

    public readonly static BattleTroopGenerator BattleTroopGenerator = new BattleTroopGenerator();

    public readonly static BattleProbGenerator BattleProbGenerator = new BattleProbGenerator();

    public readonly static BattleMapGenerator BattleMapGenerator = new BattleMapGenerator();

    public readonly static BattleSupplyBoxGenerator BattelSupplyBoxGenerator = new BattleSupplyBoxGenerator();

    public readonly static SupportFireHandler SupportFireHandler = new SupportFireHandler();

    public readonly static MapMultiScrollHandler MapMultiScrollHandler = new MapMultiScrollHandler();

    public readonly static BattleSkillTrySpotGenerator SkillTrySpotGenerator = new BattleSkillTrySpotGenerator();

    public readonly static BattleBuffInfos BattleBuffInfos = new BattleBuffInfos();

    public readonly static BehaviorScore BehaviorScore = new BehaviorScore();

    public readonly static ProjectileResFactory ProjectileResFactory = new ProjectileResFactory();

    public readonly static BattleTimeAttackHandler BattleTimeAttackHandler = new BattleTimeAttackHandler();

    public static BeastSound BeastSound = new BeastSound();

    /// <summary>
    /// Null until Initialize copies it from Bind.Battle. StageChange and damageToBeast call into
    /// it, so neither works before Initialize.
    /// </summary>
    public static StageChanger StageChanger;

    /// <summary>
    /// Also copied from Bind.Battle in Initialize. InitializeSubscribes builds a delegate from this
    /// instance, so it must be set before that call.
    /// </summary>
    public static TroopCoroutineProxy troopCorProxy;

    /// <summary>
    /// Becomes true only as the last step of Initialize. InitializeBattle returns early while it is
    /// false.
    /// </summary>
    public static bool IsInitialized { get; private set; }

    public static Scene_World Bind { get; private set; }

    /// <summary>
    /// Length of the repeating stage cycle used by updateStagePeriodIndex.
    /// </summary>
    public readonly static int STAGE_PERIOD = 10;

    /// <summary>
    /// Position of CurrentStage inside the STAGE_PERIOD cycle, always from 1 to STAGE_PERIOD. Stage
    /// 23 gives 3, and stage 30 gives 10 rather than 0.
    /// </summary>
    public static int StagePeriodIndex { get; private set; }

    /// <summary>
    /// RequestCurStageMaxMapWidth uses this count to pick a battle zone, so it must be at least 1
    /// on non-boss stages.
    /// </summary>
    public static int CurStageWreckNum { get { return BattleWreckGenerator.WreckCount; } }

    /// <summary>
    /// Read from BattleCamera in Initialize. InitializeSubscribes subscribes their stage-change
    /// listeners, so Initialize must run first.
    /// </summary>
    static BattleCameraDirector battleCamDirector;
    static BattleCameraZoomInOut battleCamZoomInOut;

    /// <summary>
    /// The MIC stays private so only this class can raise the event, while outside code subscribes
    /// through the public Broadcaster. It is raised inside the curtain callback in
    /// stageChangeProcess.
    /// </summary>
    private static Broadcaster.MIC onStageClearMIC = new Broadcaster.MIC();
    public static Broadcaster OnStageClearBroadcaster
    {
        get { return onStageClearMIC.Broadcaster; }
    }
    

    /// <summary>
    /// Raised only by updateStageNumber, and only when a cleared stage is higher than the stored
    /// MaxClearStage. GameService subscribes in InitializeSubscribes.
    /// </summary>
    private static Broadcaster.MIC onUpdateMaxClearStageMIC = new Broadcaster.MIC();
    public static Broadcaster OnUpdateMaxClearStageBroadcaster
    {
        get { return onUpdateMaxClearStageMIC.Broadcaster; }
    }

    /// <summary>
    /// Set by StageChange and cleared only by the afterStageChanged callback. While true, more
    /// StageChange calls are ignored, so a second clear or escape during the curtain does not skip
    /// a stage.
    /// </summary>
    public static bool IsStageChanging { get; private set; }

    public readonly static int MAX_OPEN_STAGE_NUMBER = 2000;
    public static Dictionary<int, GameObjectPool> BeastBabyObjPool = new Dictionary<int, GameObjectPool>();
    /// <summary>
    /// These pool fields stay null until InitializeItemPool, which Initialize calls, creates each
    /// one.
    /// </summary>
    public static GoldCoinPool GoldCoinPool;
    public static CandyPool CandyPool;
    public static MeatPool MeatPool;
    public static DeactiveFXPool BeastLockFXPool;
    public static DeactiveFXPool BeastUnlockFXPool;
    public static DeactiveFXPool BuildingDmgFXPool;
    public static DeactiveFXPool BuildingDeathSmallFXPool;
    public static DeactiveFXPool WreckDeathLargeFXPool;
    public static DeactiveFXPool WreckDamagedByBuildingTypePool;
    public static DeactiveFXPool WreckDamagedByRockTypePool;
    public static DeactiveFXPool BeastDmgFXPool;
    public static DeactiveFXPool BeastDmgExpFXPool;
    public static DeactiveFXPool TownBreakFXPool;
    public static DeactiveFXPool BeastStepFXPool;
    public static DeactiveFXPool BeastShieldAtkFXPool;
    public static DeactiveFXPool TroopFlyingDeathFXPool;
    public static DeactiveFXPool SupportFireHealInRageFXPool;
    public static DeactiveFXPool BeastProjectileDropFXPool;
    public static ProjectilePool MechaKaijuBreathProjectilePool;
    public static DeactiveFXPool UnionNormalFXPool;
    public static DeactiveFXPool UnionMutantFXPool;
    public static DeactiveFXPool UnionOverFXPool;
    public static DeactiveFXPool_AutoUnion UnionAutoFXPool;
    public static BeastCagePool BeastUncageFXPool;

    /// <summary>
    /// Raised only by RequestLevelUpBroadcast with the current account level. AddExp raises levels
    /// but does not raise this event itself.
    /// </summary>
    private static Broadcaster<int>.MIC onUserLevelUpMIC = new Broadcaster<int>.MIC();
    public static Broadcaster<int> OnUserLevelUp
    {
        get { return onUserLevelUpMIC.Broadcaster; }
    }

    /// <summary>
    /// Carries StackedAccountEXP, the running total that AddExp increases and never lowers.
    /// </summary>
    private static Broadcaster<double>.MIC onUpdateUserRankMIC = new Broadcaster<double>.MIC();
    public static Broadcaster<double> OnUpdateUserRank
    {
        get { return onUpdateUserRankMIC.Broadcaster; }
    }

    /// <summary>
    /// Must be called before Initialize. Initialize, InitializeBattle, the UI helpers and the
    /// stamina methods all go through Bind.Battle or Bind.Lobby.
    /// </summary>
    public static void SetBind(Scene_World bind)
    {
        Bind = bind;
    }

    /// <summary>
    /// One-time setup. It caches the camera components, StageChanger and the troop coroutine proxy,
    /// sizes the camera, and builds every pool before any subsystem initializes. Any code that pops
    /// from a pool during its own Initialize therefore finds the pool ready.
    /// </summary>
    public static void Initialize()
    {
        battleCamDirector = App.Instance.BattleCamera.GetComponent<BattleCameraDirector>();
        battleCamZoomInOut = App.Instance.BattleCamera.GetComponent<BattleCameraZoomInOut>();

        // Cached here because stageChangeProcess and damageToBeast call it on every stage change
        // and on every lethal hit to a beast.
        StageChanger = Bind.Battle.StageChanger;

        troopCorProxy = Bind.Battle.TroopCorProxy;

        BattleCameraSizeInitializer camSizeInitializer = App.Instance.BattleCamera.GetComponent<BattleCameraSizeInitializer>();
        camSizeInitializer.Initialize();

        ProjectileResFactory.Initialize();
        InitializeItemPool();
        BeastSound.Initialize();

        troopCorProxy.Initialize();
        battleCamZoomInOut.Initialize();
        BehaviorScore.Initialize();
        SkillTrySpotGenerator.Initialize();

        BattleLaneHandler.Initialize();

        SupportFireHandler.Initialize();

        BattleMapGenerator.Initialize();
        MapMultiScrollHandler.Initialize();

        BattleBeastGenerator.Initialize();
        BattleWreckGenerator.Initialize();

        BattleTroopGenerator.Initialize();
        BattleProbGenerator.Initialize();

        // The wreck generator has already initialized on the line above, and its GenerateWrecks is
        // handed to the boss generator.
        BattleBossGenerator.Initialize(BattleWreckGenerator.GenerateWrecks);
        BattelSupplyBoxGenerator.Initialize();

        // Initiailize is the method name as the time color changer declares it.
        Bind.Battle.TimeColorChanger.Initiailize();

        BattleTimeAttackHandler.Initialize();

        StageChanger.Initialize();

        Bind.Battle.m_kUIEndingBonus.Initialize();

        // Set last. If an earlier step throws, the flag stays false and InitializeBattle does
        // nothing.
        IsInitialized = true;
    }

    /// <summary>
    /// Sets up the battle for the stage already stored in UserProperty.CurrentStage. It is skipped
    /// until Initialize has finished. Each subsystem prepares its side of the stage, the stage
    /// label is shown and filled in, and the enter-stage analytics event is sent. If every stage
    /// has been cleared, the ending bonus UI also plays.
    /// </summary>
    public static void InitializeBattle()
    {
        if (!IsInitialized) return;

        // Runs first, so StagePeriodIndex already matches CurrentStage before any of the preparers
        // below run.
        updateStagePeriodIndex();

        SupportFireHandler.PrepareSupportFire();
        BattleMapGenerator.Prepare();
        MapMultiScrollHandler.PrepareMapMultiScroll();

        BattleWreckGenerator.PrepareWrecks();
        BattleBossGenerator.Prepare();
        SkillTrySpotGenerator.Prepare();

        BattleBeastGenerator.PrepareBeasts();
        BattleTroopGenerator.PrepareTroops();
        BattleProbGenerator.PrepareProbs();
        BattelSupplyBoxGenerator.PrepareSupplyBox();

        Bind.Battle.TimeColorChanger.PrepareTimeColor();

        // Called after the other preparers. OnStageChangeSequences calls it again after each stage
        // change.
        BattleBossGenerator.PrepareBossPower();
        setActiveStageText(true);
        updateStageNumberUI();

        BattleTimeAttackHandler.Prepare();

        // The same event is sent from afterStageChanged on later stage changes, so each entered
        // stage reports once.
        App.Instance.Analytics.SendEnterStageEvent(UserProperty.CurrentStage.Value);

        Bind.Battle.UISupportFires.CheckInvincibilityButton();
        Bind.Battle.m_kStageSelector.CheckMovableStage();

        // ClearAllStage is stored as an integer flag, and only the value 1 triggers the bonus UI.
        if (UserProperty.ClearAllStage == 1)
        {
            Bind.Battle.m_kUIEndingBonus.PlayEndingBonusUI();
        }
    }

    /// <summary>
    /// Connects the lobby slot events to the beast generator and attaches every subsystem's
    /// stage-change listener to the stage-clear broadcast. It dereferences troopCorProxy, both
    /// camera components and Bind, so it must follow Initialize. OnStageChangeSequences is the last
    /// stage-clear listener added.
    /// </summary>
    public static void InitializeSubscribes()
    {
        LobbyRuler.OnSlotEntryBroadcaster.Subscribe(BattleBeastGenerator.EnterTheBattle);
        LobbyRuler.OnSlotEjectBroadcaster.Subscribe(BattleBeastGenerator.ExitTheBattle);
        LobbyRuler.OnSlotSwapBroadcaster.Subscribe(BattleBeastGenerator.SwapBeastInSlot);
        OnUpdateMaxClearStageBroadcaster.Subscribe(App.Instance.GameService.ListenToUpdateMaxStage);

        // Clears any skill projectiles still in flight each time the stage changes.
        OnStageClearBroadcaster.Subscribe(RemoveSkillProjectiles);
        OnStageClearBroadcaster.Subscribe(troopCorProxy.ListenToStageChangeEvent);
        OnStageClearBroadcaster.Subscribe(BattleLaneHandler.ListenToStageChangeEvent);

        OnStageClearBroadcaster.Subscribe(BattleWreckGenerator.ListenToStageChangeEvent);
        OnStageClearBroadcaster.Subscribe(BattleBossGenerator.ListenToStageChangeEvent);

        OnStageClearBroadcaster.Subscribe(SkillTrySpotGenerator.ListenToStageChangeEvent);

        OnStageClearBroadcaster.Subscribe(BattleTroopGenerator.ListenToStageChangeEvent);
        OnStageClearBroadcaster.Subscribe(BattleProbGenerator.ListenToStageChangeEvent);
        OnStageClearBroadcaster.Subscribe(BattleBeastGenerator.ListenToStageChangeEvent);

        OnStageClearBroadcaster.Subscribe(battleCamDirector.ListenToStageChangeEvent);
        OnStageClearBroadcaster.Subscribe(battleCamZoomInOut.ListenToStageChangeEvent);

        OnStageClearBroadcaster.Subscribe(BattelSupplyBoxGenerator.ListenToStageChangeEvent);
        OnStageClearBroadcaster.Subscribe(Bind.Battle.TimeColorChanger.ListenToStageChangeEvent);
        OnStageClearBroadcaster.Subscribe(OnStageChangeSequences);
    }

    /// <summary>
    /// Stage-clear listener that refreshes the map, the multi-scroll, support fire and the buff
    /// icons. It then recomputes boss power, just as InitializeBattle does for the first stage.
    /// </summary>
    public static void OnStageChangeSequences()
    {
        BattleMapGenerator.ListenToStageChangeEvent();
        MapMultiScrollHandler.ListenToStageChangeEvent();

        SupportFireHandler.ListenToStageChangeEvent();
        Bind.Battle.BuffIconHandler.ListenToStageChangeEvent();

        BattleBossGenerator.PrepareBossPower();
    }

    /// <summary>
    /// Entry point for leaving the current stage. The guard drops calls made while a change is
    /// already in progress. updateBossClearInfo runs while CurrentStage still holds the stage just
    /// played, and only then does updateStageNumber overwrite CurrentStage. After that, the curtain
    /// sequence starts.
    /// </summary>
    public static void StageChange(eStageChangeType stageChangeType)
    {
        if (IsStageChanging) return;
        IsStageChanging = true;

        updateBossClearInfo(stageChangeType);

        updateStageNumber(stageChangeType);

        stageChangeProcess();
    }

    /// <summary>
    /// Builds two callbacks and hands both to StageChanger.OnStageChangingCurtain, which decides
    /// when each runs. CurrentStage has already changed by the time this method is called.
    /// IsStageChanging is released only when afterStageChanged runs.
    /// </summary>
    private static void stageChangeProcess()
    {
        // 다음 스테이지 전투가 시작될때 소모.
        GameDB.UpdateSupplyBoxSpeedUpRemainStageCount();

        // Reads the new CurrentStage for the label, the period index and the skip button. It then
        // raises stage clear, so every subscribed subsystem resets for the new stage.
        System.Action changeStageImp = delegate()
        {
            updateStageNumberUI();
            updateStagePeriodIndex();
            updateStageSkipButtonActive();

            onStageClearMIC.Say();
            // Saves after the broadcast, so anything the listeners changed on UserProperty is
            // included in this save.
            UserProperty.SaveData(true);
        };

        System.Action afterStageChanged = delegate()
        {
            App.Instance.Analytics.SendEnterStageEvent(UserProperty.CurrentStage.Value);
            BattleTimeAttackHandler.ListenToStageChangeEvent(eStageChangeType.BattleStart);
            BattleBeastGenerator.StartNewStage();
            // Released last, after the new stage has started, so a StageChange during the curtain
            // cannot start a second transition.
            IsStageChanging = false;
        };

        StageChanger.OnStageChangingCurtain(changeStageImp, afterStageChanged);
    }

    /// <summary>
    /// Acts only on a Clear of a main boss stage. It marks that stage's BossClear entry as cleared,
    /// skips a null entry, and leaves an entry that is already cleared unchanged.
    /// </summary>
    private static void updateBossClearInfo(eStageChangeType stageChangeType)
    {
        // 보스 스테이지인데 클리어한거면 
        if (stageChangeType != eStageChangeType.Clear) return;
        if (UserProperty.CurStageType != eStageType.MainBossStage) return;
        BossClear bossClear = UserProperty.GetCurStageBeforeBossClearInfo;
        if (bossClear != null && bossClear.IsClear == false) bossClear.IsClear = true;
    }

    /// <summary>
    /// The target stage comes from StageChangeInfo before anything is written. A Clear raises
    /// MaxClearStage only when it is passed: current 15 with max 14 sets max to 15 and broadcasts,
    /// while replaying stage 10 with max 14 changes nothing. CurrentStage is then set to the target
    /// for every change type.
    /// </summary>
    private static void updateStageNumber(eStageChangeType stageChangeType)
    {
        long curStage = UserProperty.CurrentStage.Value;
        long maxStage = UserProperty.MaxClearStage.Value;

        StageChangeData changeStageData = StageChangeInfo.GetChangeStageNumber(stageChangeType);

        // 클리어
        if (stageChangeType == eStageChangeType.Clear && maxStage < curStage)
        {
            UserProperty.MaxClearStage.Value = curStage;
            onUpdateMaxClearStageMIC.Say();
        }

        UserProperty.CurrentStage.Value = changeStageData.TargetStageNumber;
    }

    /// <summary>
    /// Uses the modulo, with 0 mapped to STAGE_PERIOD. Stage 41 gives 1 and stage 50 gives 10. A
    /// stage of 0 also gives 10.
    /// </summary>
    private static void updateStagePeriodIndex()
    {
        long currentStageNumber = UserProperty.CurrentStage.Value;
        int dividedStage = STAGE_PERIOD;
        StagePeriodIndex = (int)(currentStageNumber % dividedStage);
        if (StagePeriodIndex == 0) StagePeriodIndex = dividedStage;
    }

    private static void updateStageSkipButtonActive()
    {
        Bind.Battle.m_kStageSelector.CheckMovableStage();
    }

    /// <summary>
    /// Returns true whenever the finder gives a non-null array, including an empty one.
    /// </summary>
    public static bool IsBeastInsideScreen()
    {
        Beast[] foundBeastArr = BattleBeastGenerator.Finder.ClosestBeastsInScreen;
        if (foundBeastArr == null) return false;
        return true;
    }

    /// <summary>
    /// Compares the attacker's reach x (AttackRangeWithPos) with the left edge of the leftmost live
    /// wreck's collider. Equal values count as in range: a reach of 12.0 against a left edge of
    /// 12.0 hits. TargetWreck is assigned only when the method returns true.
    /// </summary>
    public static bool AttemptAttackToWreck(Beast attacker)
    {
        Wreck targetWreck = BattleWreckGenerator.FindMostLeftSideLiveWreck();
        if (targetWreck == null) return false;

        float attackRangeX = attacker.AttackRangeWithPos;
        float wreckLeftX = targetWreck.Coll2D.bounds.min.x;
        if (attackRangeX >= wreckLeftX)
        {
            attacker.TargetWreck = targetWreck;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test with 0.01 of extra reach. A reach of 11.995 against a left edge of 12.0 gives
    /// 12.005 and hits, where AttemptAttackToWreck would miss.
    /// </summary>
    public static bool AttemptAttackToWreckByRushSkill(Beast attacker)
    {
        Wreck targetWreck = BattleWreckGenerator.FindMostLeftSideLiveWreck();
        if (targetWreck == null) return false;

        float attackRangeX = attacker.AttackRangeWithPos;
        float rushMargin = 0.01f;
        float wreckLeftX = targetWreck.Coll2D.bounds.min.x;
        if (attackRangeX + rushMargin >= wreckLeftX)
        {
            attacker.TargetWreck = targetWreck;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ground troops use their left-facing range, and all other troops use the range for the
    /// direction they face. In both cases a beast of any role inside the range counts.
    /// </summary>
    public static bool AttemptAttackToBeast(Troop attacker)
    {
        RangeXInfo range;
        if (attacker.IsGroundRole)
        {
            range = attacker.Attr.LeftAttackRange;
        }
        else
        {
            range = attacker.Attr.AttackRangeByLookAt;
        }
        return IsFoundClosestBeastInRange(range);
    }

    /// <summary>
    /// Returns a status with MaxHP, HP and Power each 1, and the given id as ID.
    /// </summary>
    public static WreckStatus CreateWreckStatus(int id)
    {
        float maxHp = 1f;
        float hp = 1f;
        float atk = 1f;

        // 건물
        if (2300000 <= id && id < 2400000)
        {
            maxHp = 1f;
            hp = 1f;
            atk = 1f;
        }

        WreckStatus status = new WreckStatus { ID = id, MaxHP = maxHp, HP = hp, Power = atk };
        return status;
    }
    /// <summary>
    /// Calls DestroyForce on the ProjectilePlayer of each child under SkillProjectileTrans. It is
    /// subscribed to stage clear, so it runs on every stage change.
    /// </summary>
    public static void RemoveSkillProjectiles()
    {
        Transform skillProjTrans = Bind.Battle.SkillProjectileTrans;
        for (int i = 0; i < skillProjTrans.transform.childCount; i++)
        {
            Transform child = skillProjTrans.GetChild(i);
            ProjectilePlayer proj = child.GetComponent<ProjectilePlayer>();
            proj.DestroyForce();
        }
    }

    /// <summary>
    /// Returns the x the map must reach: a zone's x plus 20.5. Boss stages use the boss area. Other
    /// stages use the battle zone for the last wreck: with 3 wrecks, BattleZones[2].WreckArea.x +
    /// 20.5. With 0 wrecks the index becomes -1 and the lookup throws.
    /// </summary>
    public static float RequestCurStageMaxMapWidth()
    {
        float lastWreckMoveLimitToBaseAreaX = 20.5f;
        float width = 0f;

        WreckSpawnZones wreckSpawnZones = App.Instance.MapElements.WreckSpawnZones;
        if (UserProperty.IsBossStage == true)
        {
            Vector3 pos = wreckSpawnZones.BossArea.position;
            width = pos.x + lastWreckMoveLimitToBaseAreaX;
        }
        else
        {
            int curStageWreckNum = CurStageWreckNum;
            BattleZone battleZone = wreckSpawnZones.BattleZones[curStageWreckNum - 1];
            width = battleZone.WreckArea.position.x + lastWreckMoveLimitToBaseAreaX;
        }
        return width;
    }

    /// <summary>
    /// UserProperty decides whether the level-up succeeds. Only on success are the battle beast and
    /// the lobby told, so a refused request changes no view.
    /// </summary>
    public static void RequestBeastLevelUp(int id, out bool isSuccess)
    {
        isSuccess = false;

        UserProperty.RequestBeastLevelUp(id, out isSuccess);
        if (!isSuccess) return;

        BattleBeastGenerator.RequestLevelUpEvent(id);
        LobbyRuler.RequestBeastLevelUpEvent(id);
    }

    public static bool IsWreckInRange(RangeXInfo range)
    {
        Wreck foundWreck = BattleWreckGenerator.FindWreckInRange(range.StartX, range.EndX);
        if (foundWreck == null) return false;
        return true;
    }

    /// <summary>
    /// Applies the color to every beast the generator currently holds.
    /// </summary>
    public static void SetAllBeastsAddColor(Color color)
    {
        for (int i = 0; i < BattleBeastGenerator.GenerateBeasts.Count; i++)
        {
            Beast beast = BattleBeastGenerator.GenerateBeasts[i];
            beast.SetSpriteColor(color);
        }
    }

    /// <summary>
    /// Below the account level threshold, nothing can drop. Otherwise the chance for the situation
    /// key is read, which throws if the key is missing, and compared with Random.value: a chance of
    /// 0.05 drops an item on about 5% of calls. sendDamageToTargetWreck calls this with situation 1
    /// on every hit.
    /// </summary>
    public static void TryLootEquipItem(int situation)
    {
        if (UserProperty.AccountLevel.Value < GameDB.EquipFindAllowAccountLevel) return;

        float chance = GameDB.LootChanceEquipSituationDic[situation];

        if (UnityEngine.Random.value < chance)
        {
            LobbyRuler.LootEquipItem(situation, -1);
        }
    }

    /// <summary>
    /// The target beast gets the ToZoom_Move score period only when no fly or long-role beast is in
    /// battle.
    /// </summary>
    public static void UpdateCameraZoomInOutByEscape(Beast targetBeast)
    {
        Beast foundFlyOrLongRoleBeast = BattleBeastGenerator.Finder.FindOnBattleFlyOrLongRoleBeast;
        if (foundFlyOrLongRoleBeast == null)
        {
            ScorePeriod scorePeriod = BehaviorScore.ZoomInOutScorePeriods[eBehaviorState.ToZoom_Move];
            targetBeast.OnBehaviorScoreMic.Say(scorePeriod);
        }
    }

    public static bool hasAliveBeast()
    {
        Beast foundAliveBeast = BattleBeastGenerator.Finder.FindAliveBeast;
        if (foundAliveBeast == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Every pool gets its own empty GameObject under Bind.Battle.FXPoolParent at the origin, then
    /// a pool component that is initialized with its prefab and two sizing numbers. Troop shot,
    /// locus and missile effects each get a default, a Space and an Evil pool, and the theme
    /// properties below choose among them.
    /// </summary>
    public static void InitializeItemPool()
    {
        FXElements fxElements = App.Instance.FXElements;
        ProjectilePlayerElements projElements = App.Instance.ProjectilePlayerElements;
        Transform stageObjRoot = Bind.Battle.FXPoolParent;
        Vector3 vZero = Vector3.zero;

        // Captures the shared parent and origin, so every pool root is created the same way under
        // FXPoolParent.
        Func<string, GameObject> MakeEmptyGameObject = (n) =>
        {
            return GameObjectCreator.MakeEmptyGameObject(n, stageObjRoot, vZero);
        };

        {
            GameObject poolObj = MakeEmptyGameObject("LobbyBeastLockFXPool");
            BeastLockFXPool = poolObj.AddComponent<DeactiveFXPool>();
            BeastLockFXPool.Initialize(fxElements.Lock, 3, 1);

            poolObj = MakeEmptyGameObject("LobbyBeastUnlockFXPool");
            BeastUnlockFXPool = poolObj.AddComponent<DeactiveFXPool>();
            BeastUnlockFXPool.Initialize(fxElements.Unlock, 3, 1);
        }

        {
            GameObject fxObj = MakeEmptyGameObject("BuildingDamageFXPool");
            BuildingDmgFXPool = fxObj.AddComponent<DeactiveFXPool>();
            BuildingDmgFXPool.Initialize(fxElements.BuildingDamagedFX, 5, 5);

            fxObj = MakeEmptyGameObject("BeastDamageFXPool");
            BeastDmgFXPool = fxObj.AddComponent<DeactiveFXPool>();
            BeastDmgFXPool.Initialize(fxElements.BeastDamagedFX, 5, 5);

            fxObj = MakeEmptyGameObject("BeastDamagedExpFXPool");
            BeastDmgExpFXPool = fxObj.AddComponent<DeactiveFXPool>();
            BeastDmgExpFXPool.Initialize(fxElements.BeastDamagedExpFX, 5, 5);

            fxObj = MakeEmptyGameObject("BeastStepFXPool");
            BeastStepFXPool = fxObj.AddComponent<DeactiveFXPool>();
            BeastStepFXPool.Initialize(fxElements.BeastStepFX, 20, 10);

            fxObj = MakeEmptyGameObject("BeastShielAtkFXPool");
            BeastShieldAtkFXPool = fxObj.AddComponent<DeactiveFXPool>();
            BeastShieldAtkFXPool.Initialize(fxElements.SupportFireShieldAtkFX, 20, 10);

            fxObj = MakeEmptyGameObject("BuidlingDeathSmallFXPool");
            BuildingDeathSmallFXPool = fxObj.AddComponent<DeactiveFXPool>();
            BuildingDeathSmallFXPool.Initialize(fxElements.BuildingSmallDeathFX, 3, 1);

            fxObj = MakeEmptyGameObject("WreckDeathLargeFXPool");
            WreckDeathLargeFXPool = fxObj.AddComponent<DeactiveFXPool>();
            WreckDeathLargeFXPool.Initialize(fxElements.WreckDeathLargeFX, 1, 1);

            fxObj = MakeEmptyGameObject("WreckDamagedByBuildingTypeFXPool");
            WreckDamagedByBuildingTypePool = fxObj.AddComponent<DeactiveFXPool>();
            WreckDamagedByBuildingTypePool.Initialize(fxElements.WreckDamagedByBuildingTypeFX, 12, 4);

            fxObj = MakeEmptyGameObject("WreckDamagedByRockTypeFXPool");
            WreckDamagedByRockTypePool = fxObj.AddComponent<DeactiveFXPool>();
            WreckDamagedByRockTypePool.Initialize(fxElements.WreckDamagedByRockTypeFX, 12, 4);


        }

        {
            GameObject itemObj = MakeEmptyGameObject("GoldItemRoot");
            GoldCoinPool = itemObj.AddComponent<GoldCoinPool>();
            GoldCoinPool.Initialize(fxElements.GoldCoin, 10, 10);

            GameObject candy = MakeEmptyGameObject("CandyItemRoot");
            CandyPool = candy.AddComponent<CandyPool>();
            CandyPool.Initialize(fxElements.CandyIcon, 5, 5);

            GameObject meat = MakeEmptyGameObject("MeatItemRoot");
            MeatPool = meat.AddComponent<MeatPool>();
            MeatPool.Initialize(fxElements.MeatIcon, 5, 5);
        }

        {
            GameObject fxObj = MakeEmptyGameObject("UnionNormalFXPool");
            UnionNormalFXPool = fxObj.AddComponent<DeactiveFXPool>();
            UnionNormalFXPool.Initialize(fxElements.UnionNormalFX, 3, 3);

            fxObj = MakeEmptyGameObject("UnionMutantFXPool");
            UnionMutantFXPool = fxObj.AddComponent<DeactiveFXPool>();
            UnionMutantFXPool.Initialize(fxElements.UnionMutantFX, 1, 1);

            fxObj = MakeEmptyGameObject("UnionOverFXPool");
            UnionOverFXPool = fxObj.AddComponent<DeactiveFXPool>();
            UnionOverFXPool.Initialize(fxElements.UnionOverFX, 1, 1);

            fxObj = MakeEmptyGameObject("UnionAutoFXPool");
            UnionAutoFXPool = fxObj.AddComponent<DeactiveFXPool_AutoUnion>();
            UnionAutoFXPool.Initialize(fxElements.UnionAutoFX, 1, 1);


            fxObj = MakeEmptyGameObject("BeastUncageFXPool");
            BeastUncageFXPool = fxObj.AddComponent<BeastCagePool>();
            BeastUncageFXPool.Initialize(fxElements.BeastUncageFX, 20, 5);
        }

        {
            // These private variant fields are reached only through the theme-selecting properties
            // further down.
            GameObject fxObj = MakeEmptyGameObject("TroopFireShootFXPool");
            troop_GroundShootFXPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_GroundShootFXPool.Initialize(fxElements.Troop_GroundShootFX, 7, 5);

            fxObj = MakeEmptyGameObject("TroopFlyFireShootFXPool");
            troop_FlyShootFXPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_FlyShootFXPool.Initialize(fxElements.Troop_FlyShootFX, 7, 5);

            fxObj = MakeEmptyGameObject("TroopMissleShootFXPool");
            troop_MissileShootFXPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_MissileShootFXPool.Initialize(fxElements.Troop_Missile_ShootFX, 7, 5);

            fxObj = MakeEmptyGameObject("TroopFireLocusFXPool");
            troop_FireLocusFXPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_FireLocusFXPool.Initialize(fxElements.TroopShootLocusFX, 20, 5);

            fxObj = MakeEmptyGameObject("TroopMissileHitFXPool");
            troop_MissileHitFXPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_MissileHitFXPool.Initialize(fxElements.Troop_Missile_HitFX, 20, 5);

            fxObj = MakeEmptyGameObject("TroopFireShootFXBySpacePool");
            troop_GroundShootFXBySpacePool = fxObj.AddComponent<DeactiveFXPool>();
            troop_GroundShootFXBySpacePool.Initialize(fxElements.TroopGroundShootBySpaceFX, 10, 5);

            fxObj = MakeEmptyGameObject("TroopFlyShootFXBySpacePool");
            troop_FlyShootFXBySpacePool = fxObj.AddComponent<DeactiveFXPool>();
            troop_FlyShootFXBySpacePool.Initialize(fxElements.TroopFlyShootBySpaceFX, 10, 5);

            fxObj = MakeEmptyGameObject("TroopFireLocusFXBySpacePool");
            troop_FireLocusFXBySpacePool = fxObj.AddComponent<DeactiveFXPool>();
            troop_FireLocusFXBySpacePool.Initialize(fxElements.TroopShootLocusBySpaceFX, 10, 5);

            fxObj = MakeEmptyGameObject("TroopMissileShootFXBySpacePool");
            troop_MissileShootFXBySpacePool = fxObj.AddComponent<DeactiveFXPool>();
            troop_MissileShootFXBySpacePool.Initialize(fxElements.TroopMissileShootBySpaceFX, 15, 5);

            fxObj = MakeEmptyGameObject("TroopMissileHitFXBySpacePool");
            troop_MissileHitFXBySpacePool = fxObj.AddComponent<DeactiveFXPool>();
            troop_MissileHitFXBySpacePool.Initialize(fxElements.TroopMissileHitBySpaceFX, 15, 5);

            fxObj = MakeEmptyGameObject("TroopFireShootFXByEvilPool");
            troop_GroundShootFXByEvilPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_GroundShootFXByEvilPool.Initialize(fxElements.TroopGroundShootByEvilFX, 10, 5);

            fxObj = MakeEmptyGameObject("TroopFlyShootFXByEvilPool");
            troop_FlyShootFXByEvilPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_FlyShootFXByEvilPool.Initialize(fxElements.TroopFlyShootByEvilFX, 10, 5);

            fxObj = MakeEmptyGameObject("TroopFireLocusFXByEvilPool");
            troop_FireLocusFXByEvilPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_FireLocusFXByEvilPool.Initialize(fxElements.TroopShootLocusByEvilFX, 10, 5);

            fxObj = MakeEmptyGameObject("TroopMissileShootFXByEvilPool");
            troop_MissileShootFXByEvilPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_MissileShootFXByEvilPool.Initialize(fxElements.TroopMissileShootByEvilFX, 15, 5);

            fxObj = MakeEmptyGameObject("TroopMissileHitFXByEvilPool");
            troop_MissileHitFXByEvilPool = fxObj.AddComponent<DeactiveFXPool>();
            troop_MissileHitFXByEvilPool.Initialize(fxElements.TroopMissileHitByEvilFX, 15, 5);

        }

        {
            GameObject fxObj = MakeEmptyGameObject("TroopFlyingDeathFXPool");
            TroopFlyingDeathFXPool = fxObj.AddComponent<DeactiveFXPool>();
            TroopFlyingDeathFXPool.Initialize(fxElements.TroopFlyingDeathFX, 10, 4);

            fxObj = MakeEmptyGameObject("SupportFireHealInRangeFXPool");
            SupportFireHealInRageFXPool = fxObj.AddComponent<DeactiveFXPool>();
            SupportFireHealInRageFXPool.Initialize(fxElements.SupportFireHealInRangeFX, 4, 1);

            fxObj = MakeEmptyGameObject("BeastProjectileDropFXPool");
            BeastProjectileDropFXPool = fxObj.AddComponent<DeactiveFXPool>();
            BeastProjectileDropFXPool.Initialize(fxElements.BeastProjectileDropFX, 4, 1);
        }

        {
            // Missile projectiles also come in three theme variants, read through
            // Troop_MissileProjectilePool.
            troop_MissileProjectilePool = ProjectilePool.CreatePool(eProjectileType.Troop_Missile, "TroopMissileProjectilePool", stageObjRoot, 20, 10);
            troop_MissileProjectileBySpacePool = ProjectilePool.CreatePool(eProjectileType.Troop_Missile_BySpace, "TroopMissileProjectileBySpacePool", stageObjRoot, 20, 10);
            troop_MissileProjectileByEvilPool = ProjectilePool.CreatePool(eProjectileType.Troop_Missile_ByEvil, "TroopMissileProjectileByEvilPool", stageObjRoot, 20, 10);

            MechaKaijuBreathProjectilePool = ProjectilePool.CreatePool(eProjectileType.Beast_MechaKaijuBreath, "MechaKaijuBreathProjectilePool", stageObjRoot, 2, 1);
        }
    }

    // 스킬 사용중에도 필드 오브젝트에 재화 떨어질 수 있도록 되어있음.
    public static void RequestGoldDrop(Vector2 dropPos, long amount, int requestType = 1, int count = 0, bool isBuff = false)
    {
        // An amount of 0 spawns nothing. When count is 0, the number of coins is derived from the
        // amount and the type. For types 0 and 1, amounts up to 1000 give 1 coin, up to 1e6 give
        // 2, up to 1e9 give 3, up to 1e12 give 4, and larger amounts give 5. A buffed type-0 hit
        // adds 2 coins. Any other type gives 1 coin up to 100 and 2 above that. Integer division
        // splits the amount, so 1001 in 2 coins gives 500 each.
        if (amount == 0) return;

        long everyGoldAmount = 0;

        if (count == 0)
        {
            // 0, 1(타격, 파괴)
            if (requestType == 0 || requestType == 1)
            {
                // Example: a buffed type-0 hit of 5,000,000 gets 3 + 2 = 5 coins of 1,000,000
                // each.
                count = (amount <= 1000000000000) ? (amount <= 1000000000) ? (amount <= 1000000) ? (amount <= 1000) ? 1 : 2 : 3 : 4 : 5;
                if (isBuff == true && requestType == 0)
                {
                    count += 2;
                }

            }
            else
            {
                count = (amount <= 100) ? 1 : 2;
            }
        }
        
        // The ending buff doubles the value of each coin after the split, so the coin count stays
        // the same.
        everyGoldAmount = amount / count;

        // 엔딩보너스 버프시 2배
        if (UserProperty.HasEndingBuff)
            everyGoldAmount *= 2;

        // Type 0 uses the pool's hit-wreck pop, and all other types use the plain pop at the same
        // position.
        if (requestType == 0)
        {
            for (int i = 0; i < count; i++)
            {
                ItemGoldCoin goldCoin = GoldCoinPool.PopObjHitWreck(dropPos);
                goldCoin.GoldAmount = everyGoldAmount;
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                ItemGoldCoin goldCoin = GoldCoinPool.PopObj(dropPos);
                goldCoin.GoldAmount = everyGoldAmount;
            }
        }
    }

    /// <summary>
    /// Spawns one candy item that carries the whole amount.
    /// </summary>
    public static void RequestCandyDrop(Vector2 dropPos, int amount = 1)
    {
        ItemCandy candy = CandyPool.PopObj(dropPos);
        candy.CandyAmount = amount;
    }

    /// <summary>
    /// Spawns one meat item that carries the whole amount.
    /// </summary>
    public static void RequestMeatDrop(Vector2 dropPos, int amount = 1)
    {
        ItemMeat meat = MeatPool.PopObj(dropPos);
        meat.MeatAmount = amount;
    }

    /// <summary>
    /// Makes three independent rolls against Random.value, one each for gold, meat and candy, so
    /// one hit can drop all three. Gold also needs a positive amount from GameDB. That amount is
    /// dropped as type 0 with the buff flag and is also fed into the gold-per-minute average, which
    /// only this path updates.
    /// </summary>
    public static void RequestReward(RewardChance rewardChance, Beast beast, Wreck targetWreck, float damage, Vector3 dropPos)
    {
        float val = UnityEngine.Random.value;

        if (val < rewardChance.GoldLootChance)
        {
            bool isBuff = false;
            long rewardGold = GameDB.GetBeastHitLootGold(beast, targetWreck, damage, out isBuff);
            if (rewardGold > 0)
            {
                RequestGoldDrop(dropPos, rewardGold, 0, 0, isBuff);
                CalcAverageGoldPerMinute(rewardGold);
            }
        }

        val = UnityEngine.Random.value;
        if (val < rewardChance.MeatLootChance)
        {
            RequestMeatDrop(dropPos);
        }

        val = UnityEngine.Random.value;
        if (val < rewardChance.CandyLootChance)
        {
            RequestCandyDrop(dropPos);
        }
    }

    /// <summary>
    /// Instantiates a new copy of the prefab rather than using a pool, and returns null for a null
    /// prefab. The position is set in world space after parenting. If the copy has FXDestroySelf,
    /// that component plays and FXDeactiveSelf is not checked.
    /// </summary>
    public static GameObject PlayFX(GameObject fxPrefab, Vector3 fxPos, Transform parent = null)
    {
        if (fxPrefab == null) return null;

        GameObject fxObj = UnityEngine.Object.Instantiate<GameObject>(fxPrefab);
        if (parent != null) fxObj.transform.parent = parent;
        fxObj.transform.position = fxPos;

        FXDestroySelf destroySelf = fxObj.GetComponent<FXDestroySelf>();
        if (destroySelf != null)
        {
            destroySelf.Play();
            return fxObj;
        }

        FXDeactiveSelf deactiveSelf = fxObj.GetComponent<FXDeactiveSelf>();
        if (deactiveSelf != null) deactiveSelf.Play();

        return fxObj;
    }

    /// <summary>
    /// Stops whichever of the two self-ending components the object carries. A null argument
    /// throws.
    /// </summary>
    public static void StopFX(GameObject playedFXObj)
    {
        FXDestroySelf destroySelf = playedFXObj.GetComponent<FXDestroySelf>();
        if (destroySelf != null) destroySelf.Stop();

        FXDeactiveSelf deactiveSelf = playedFXObj.GetComponent<FXDeactiveSelf>();
        if (deactiveSelf != null) deactiveSelf.Stop();
    }

    /// <summary>
    /// Normal fire uses the plain damage pool and Missile uses the explosion pool. Any other fire
    /// type plays nothing and returns null.
    /// </summary>
    public static FXDeactiveSelf PlayBeastDamagedEffect(Vector2 hitPos, eTroopFire fireType)
    {
        FXDeactiveSelf fx = null;
        if (fireType == eTroopFire.Normal)
        {
            fx = BeastDmgFXPool.PopObj(hitPos);
        }
        else if (fireType == eTroopFire.Missile)
        {
            fx = BeastDmgExpFXPool.PopObj(hitPos);
        }
        return fx;
    }

    /// <summary>
    /// A null or empty name is skipped, so callers can pass an unset name.
    /// </summary>
    public static void PlaySFX(eSFX_Priority priority, string strSoundName)
    {
        if (string.IsNullOrEmpty(strSoundName)) return;

        App.Instance.Sound.Fx.Play(priority, strSoundName, 0f, false);
    }

    /// <summary>
    /// Targets the leftmost live wreck and returns 0 if there is none or it is already dying. Its
    /// parameter order differs from the other overload. isSubAttack lands in the support-fire slot,
    /// so a sub-attack shows the skill popup and ignores criRatio.
    /// </summary>
    public static float SendDamageToWreck(float damageAmount, float criRatio, Vector3 hitPos, bool isSubAttack = false)
    {
        Wreck targetWreck = BattleWreckGenerator.FindMostLeftSideLiveWreck();
        if (targetWreck == null) return 0f;
        if (targetWreck.CurrentState == ePawnState.Battle_Death) return 0f;
        return sendDamageToTargetWreck(targetWreck, hitPos, damageAmount, criRatio, isSubAttack);
    }

    /// <summary>
    /// Uses the given wreck. The default criRatio of -1 means no critical hit.
    /// </summary>
    public static float SendDamageToWreck(Wreck targetWreck, Vector3 hitPos, float damageAmount, float criRatio = -1, bool isSupportFireAttack = false)
    {
        if (targetWreck.CurrentState == ePawnState.Battle_Death) return 0f;
        return sendDamageToTargetWreck(targetWreck, hitPos, damageAmount, criRatio, isSupportFireAttack);
    }

    /// <summary>
    /// Hits the closest beast of any role in the range. It returns the hit position, or
    /// Vector2.zero when no beast is found.
    /// </summary>
    public static Vector2 SendDamageToClosestAnyRoleBeast(RangeXInfo range, float power)
    {
        Beast foundBeast = BattleBeastGenerator.Finder.FindClosestBeast(range.StartX, range.EndX);
        return sendDamageToFoundBeast(foundBeast, power);
    }

    public static Vector2 SendDamageToClosestGroundBeast(RangeXInfo range, float power)
    {
        Beast foundBeast = BattleBeastGenerator.Finder.FindClosestGroundBeast(range.StartX, range.EndX);
        return sendDamageToFoundBeast(foundBeast, power);
    }

    /// <summary>
    /// Always plays the pooled damage effect for a Normal hit, before damage is applied.
    /// </summary>
    private static Vector2 sendDamageToFoundBeast(Beast foundBeast, float power)
    {
        if (foundBeast == null) return Vector2.zero;
        Vector2 hitPos = foundBeast.RandomHitPos;
        SendDamageToBeast(foundBeast, power, hitPos, true);
        return hitPos;
    }

    public static Vector2 SendDamageToClosestAnyRoleBeast(RangeXInfo range, float power, Action<Vector2> playExpFX)
    {
        Beast foundBeast = BattleBeastGenerator.Finder.FindClosestBeast(range.StartX, range.EndX);
        return sendDamageToFoundBeast(foundBeast, power, playExpFX);
    }

    public static Vector2 SendDamageToClosestGroundBeast(RangeXInfo range, float power, Action<Vector2> playExpFX)
    {
        Beast foundBeast = BattleBeastGenerator.Finder.FindClosestGroundBeast(range.StartX, range.EndX);
        return sendDamageToFoundBeast(foundBeast, power, playExpFX);
    }
    /// <summary>
    /// Plays no pooled effect. playExpFX runs only when damage was applied, meaning the beast still
    /// had stamina. It receives a new RandomHitPos, which can differ from the returned hitPos.
    /// </summary>
    private static Vector2 sendDamageToFoundBeast(Beast foundBeast, float power, Action<Vector2> playExpFX)
    {
        if (foundBeast == null) return Vector2.zero;
        Vector2 hitPos = foundBeast.RandomHitPos;
        bool isDamageSucceed = SendDamageToBeast(foundBeast, power, hitPos, false);
        if (isDamageSucceed == true)
        {
            playExpFX(foundBeast.RandomHitPos);
        }
        return hitPos;
    }

    /// <summary>
    /// FindBeastsInRange returns null when nothing is found. The integer Random.Range excludes its
    /// maximum, so each beast in the array is equally likely to be picked.
    /// </summary>
    public static Vector2 SendDamageToRandomBeast(RangeXInfo range, float power)
    {
        Beast[] foundBeastArr = BattleBeastGenerator.Finder.FindBeastsInRange(range.StartX, range.EndX);
        if (foundBeastArr == null) return Vector2.zero;
        int rndIndex = UnityEngine.Random.Range(0, foundBeastArr.Length);
        Beast foundBeast = foundBeastArr[rndIndex];
        Vector2 hitPos = foundBeast.RandomHitPos;
        SendDamageToBeast(foundBeast, power, hitPos, true);
        return hitPos;
    }

    /// <summary>
    /// Returns false when the beast had no stamina left, and in that case deals no damage. The
    /// effect plays regardless of that.
    /// </summary>
    public static bool SendDamageToBeast(Beast to, float damage, Vector2 hitPos, bool isPlayExpFX = true, eTroopFire fireType = eTroopFire.Normal)
    {
        if (isPlayExpFX)
        {
            PlayBeastDamagedEffect(hitPos, fireType);
        }
        return damageToBeast(to, damage);
    }

    /// <summary>
    /// The Vector2 hitPos converts to a Vector3 with z = 0 for the callback.
    /// </summary>
    public static bool SendDamageToBeast(Beast to, float damage, Vector2 hitPos, Action<Vector3> playFX)
    {
        if (playFX != null) playFX(hitPos);
        return damageToBeast(to, damage);
    }

    /// <summary>
    /// A beast with stamina at or below 0 takes nothing. Otherwise the damage is divided by
    /// Defense: 100 against a defense of 4 applies 25. When the beast does not survive,
    /// StageChanger checks for a BeastEscape change. The method returns true even when the hit is
    /// lethal.
    /// </summary>
    private static bool damageToBeast(Beast to, float damage)
    {
        if (to.Stat.Stamina <= 0f) return false;

        float compareDefence = to.Stat.Defense;
        damage = damage / compareDefence;
        bool isAlive = to.ReciveDamage(damage);
        if (isAlive == false)
        {
            StageChanger.CheckStageChange(eBattleStageState.BeastEscape, 0);
        }

        return true;
    }

    /// <summary>
    /// Uses the plain Heal path for every beast the generator holds.
    /// </summary>
    public static void HealToWholeBeast(float healValPer, Action<Vector3, Transform> playFX)
    {
        List<Beast> beasts = BattleBeastGenerator.GenerateBeasts;
        foreach (Beast beast in beasts)
        {
            HealToBeast(beast, healValPer, playFX);
        }
    }

    /// <summary>
    /// Direct heals apply the value as given. Support-fire heals are scaled by a random factor from
    /// 0.875 to 1 and show a popup through showHealPopMsg. playFX runs on both paths, so it must
    /// not be null.
    /// </summary>
    public static void HealToBeast(Beast beast, float healAffect, Action<Vector3, Transform> playFX, bool fromSupportFire = false)
    {
        if (fromSupportFire == false)
        {
            beast.Heal(healAffect);
        }
        else
        {
            healAffect = healAffect * UnityEngine.Random.Range(0.875f, 1f);
            beast.HealByHealer(healAffect, showHealPopMsg);
        }
        playFX(beast.transform.position, beast.transform);
    }

    /// <summary>
    /// Places the popup 5 units above the beast.
    /// </summary>
    private static void showHealPopMsg(float healAmount, Vector2 beastPos)
    {
        Vector2 sendPos = beastPos;
        sendPos.y += 5f;

        App.Instance.UI.ShowHealPopMsg(healAmount, sendPos);
    }

    /// <summary>
    /// With the defaults, only ground troops are destroyed. Each troop's CollisionPoint is checked
    /// again against the inclusive range bounds, and troops already dying are skipped. The reward
    /// flag is set before DestroyTroop, so the death step sees the caller's choice.
    /// </summary>
    public static void BurstTroopInRange(RangeXInfo rangeInfo, bool isDestroyGroundType = true, bool isDestroyFlyType = false, bool isRequestReward = true)
    {
        List<Troop> troop = BattleTroopGenerator.FindTroopsInRange(rangeInfo.StartX, rangeInfo.EndX);

        if (troop == null) return;

        foreach (Troop t in troop)
        {
            if (!isDestroyGroundType && t.IsGroundRole) continue;
            if (!isDestroyFlyType && !t.IsGroundRole) continue;

            if (rangeInfo.StartX <= t.CollisionPoint && t.CollisionPoint <= rangeInfo.EndX)
            {
                if (t.CurrentState == ePawnState.Battle_Death) continue;
                t.IsRequestReward = isRequestReward;
                DestroyTroop(t);
            }
        }
    }

    /// <summary>
    /// The coroutine proxy spreads the bursts over time, since this static class runs no coroutines
    /// of its own.
    /// </summary>
    public static void BurstTroopInRangeByDelayTime(RangeXInfo rangeInfo)
    {
        troopCorProxy.BurstTroopInRangeByDelayTime(rangeInfo);
    }

    /// <summary>
    /// When isExecutorByFlyType is true, every prob is skipped and nothing happens. Otherwise each
    /// prob leaves GenerateProbs and joins ReserveDestroyProbs at once, so later range searches
    /// stop finding it. The actual burst waits for a death effect popped after a random delay of 0
    /// to 0.15 seconds.
    /// </summary>
    public static void BurstProbInRange(RangeXInfo rangeInfo, bool isExecutorByFlyType = false, bool isRequestReward = true)
    {
        Prob[] foundProbArr = BattleProbGenerator.FindProbInRange(rangeInfo.StartX, rangeInfo.EndX);

        if (foundProbArr == null) return;

        for (int i = 0; i < foundProbArr.Length; i++)
        {
            if (isExecutorByFlyType) continue;
            Prob prob = foundProbArr[i];

            // 주변에 폭사 이펙트를 퍼뜨리기 때문에 즉시파괴로 단정지으면 안됨. 어차피 바꿔도 체감이 어렵겠지만.
            BuildingDeathSmallFXPool.PopObjRandomDelay(prob.transform.position, 0f, 0.15f, delegate ()
            {
                // A destroyed Unity object compares equal to null, so a prob removed during the
                // delay is skipped.
                if (prob == null)
                {
                    return;
                }

                // 몹 타격이든 트룹 타격이든 돌체인이든 파괴되면 보상을 주지 않음.
                if (prob.IsDestroyed) return;

                prob.Burst();

                if (isRequestReward)
                {
                    RequestFieldObjBreakGold(prob.transform.position);
                }
            });

            if (BattleProbGenerator.GenerateProbs.Contains(prob)) BattleProbGenerator.GenerateProbs.Remove(prob);
            if (!BattleProbGenerator.ReserveDestroyProbs.Contains(prob)) BattleProbGenerator.ReserveDestroyProbs.Add(prob);
        }
    }

    // 비트+트룹 발사 스킬에 맞았을 때 필드 오브젝트 파괴로 지급
    public static void RequestFieldObjBreakGold(Vector3 pos)
    {
        // The chance falls by 0.12 per power of ten of the stage number: stage 1 gives 0.6, stage
        // 10 gives 0.48, stage 100 gives 0.36 and stage 1000 gives 0.24. It reaches 0 at stage
        // 100000. At stage 0, Log10 gives negative infinity, so the chance becomes infinite and
        // gold always drops.
        float chance = 0.6f - ((float)Math.Log10(UserProperty.CurrentStage.Value)) * 0.12f;

        if (UnityEngine.Random.value > chance) return;

        long reward = GameDB.GetTroopBreakGold();

        // Type 2 splits the gold into 1 coin when the amount is at most 100, and into 2 coins
        // above that.
        if (reward > 0) RequestGoldDrop(pos, reward, 2);
    }

    /// <summary>
    /// Does nothing for a troop already in Battle_Death, so repeated bursts do not restart its
    /// death.
    /// </summary>
    public static void DestroyTroop(Troop troop)
    {
        if (troop.CurrentState != ePawnState.Battle_Death) troop.SetCurrentState(ePawnState.Battle_Death, false);
    }

    /// <summary>
    /// Checks slots 0 to 4. Empty slots are skipped, and Lobby.LaneSlots uses the same index.
    /// </summary>
    public static void ReloadBattleBeastStamina()
    {
        for (int i = 0; i < 5; i++)
        {
            if (!UserProperty.BeastSlots.ContainsKey(i)) continue;

            UIBeastLaneSlot laneslot = Bind.Lobby.LaneSlots[i];

            laneslot.ReloadBeastStamina();
        }
    }

    /// <summary>
    /// Sets the stamina of each occupied slot from 0 to 4 to its maximum from GameDB and asks the
    /// battle gauges to reload. The lobby is refreshed once at the end.
    /// </summary>
    public static void SetAllBeastFullStamina()
    {
        for (int i = 0; i < 5; i++)
        {
            if (!UserProperty.BeastSlots.ContainsKey(i)) continue;

            BeastData beastData = UserProperty.BeastSlots[i];

            int beastId = beastData.ID;

            beastData.Stamina = GameDB.GetBeastMaxStamina(beastId);

            BattleBeastGenerator.RequestReloadStaminaGauge();

        }

        LobbyRuler.SetLobbyBeastFullStamina();
    }

    /// <summary>
    /// Turns the supply-box speed-up on and sets its remaining stage count. stageChangeProcess
    /// counts that number down at every stage change. The buff icon shows the starting count.
    /// </summary>
    public static void SpeedUpBeastBySupplyBox()
    {
        GameDB.IsActiveSupplyBoxSpeedUp = true;
        GameDB.SetGameSpeedBuff(false);
        GameDB.RemainActiveSupplyBoxSpeedUpConut = GameDB.GetSupplyBoxSpeedUpStageCount();
        Bind.Battle.BuffIconHandler.ActiveBuffIcon(eBuffIconType.SupplyBoxSpeedUp, GameDB.RemainActiveSupplyBoxSpeedUpConut);
    }

    /// <summary>
    /// Divides the damage by the wreck's Def, then scales it by a random factor from 0.875 to
    /// 1.0625. Support-fire hits show the skill popup and never apply criRatio. Otherwise a
    /// positive criRatio multiplies the damage: 1000 against a Def of 10 with a factor of 1.0 and a
    /// criRatio of 2 gives 200. Every hit also rolls for equipment loot. The final damage is
    /// returned.
    /// </summary>
    public static float sendDamageToTargetWreck(Wreck targetWreck, Vector3 hitPos, float damageAmount, float criRatio = -1f, bool isSupportFireAttack = false)
    {
        float compareDefence = targetWreck.Stat.Def;
        float endDamage = damageAmount / compareDefence;

        endDamage *= UnityEngine.Random.Range(0.875f, 1.0625f);

        if (isSupportFireAttack)
        {
            App.Instance.UI.ShowSkillDmgPopMsg(endDamage, hitPos);
        }
        else if (criRatio > 0)
        {
            endDamage *= criRatio;
            App.Instance.UI.ShowCriDmgPopMsg(endDamage, hitPos);
        }
        else
        {
            App.Instance.UI.ShowDmgPopMsg(endDamage, hitPos);
        }

        TryLootEquipItem(1);

        targetWreck.ReceiveDamage(endDamage);
        return endDamage;
    }

    public static bool IsFoundClosestBeastInRange(RangeXInfo range)
    {
        Beast foundBeast = BattleBeastGenerator.Finder.FindClosestBeast(range.StartX, range.EndX);
        // True when any beast, of any role, lies in the range.
        return (foundBeast != null) ? true : false;
    }

    public static bool IsFoundClosestGroundBeastInRange(RangeXInfo range)
    {
        Beast foundBeast = BattleBeastGenerator.Finder.FindClosestGroundBeast(range.StartX, range.EndX);

        if (foundBeast == null) return false;
        return true;
    }

    /// <summary>
    /// The hit succeeds when Random.value is below the hit probability from GameDB. A probability
    /// of 0.7 hits about 70% of the time.
    /// </summary>
    public static bool IsHitSuccessByTroop()
    {
        bool isSuccess = true;

        float defaultSkillAtkRatio = UnityEngine.Random.value;

        if (defaultSkillAtkRatio >= GameDB.GetTroopNormalAttackHitProbability())
            isSuccess = false;

        return isSuccess;
    }

    /// <summary>
    /// Reads the current map theme on every access. Space and Evil each have their own pool, and
    /// every other theme uses the default pool. Code that keeps the returned pool across a stage
    /// change can end up with another theme's pool.
    /// </summary>
    public static DeactiveFXPool Troop_GroundShootFXPool
    {
        get
        {
            eMapTheme mapTheme = BattleMapGenerator.GetCurrentStageMapTheme();
            DeactiveFXPool pool = null;

            switch (mapTheme)
            {
                case eMapTheme.Space:
                    pool = troop_GroundShootFXBySpacePool;
                    break;

                case eMapTheme.Evil:
                    pool = troop_GroundShootFXByEvilPool;
                    break;

                default:
                    pool = troop_GroundShootFXPool;
                    break;
            }
            return pool;
        }
    }

    /// <summary>
    /// Chooses among the three flying-troop shot pools in the same way as the ground shot property.
    /// </summary>
    public static DeactiveFXPool Troop_FlyShootFXPool
    {
        get
        {
            eMapTheme mapTheme = BattleMapGenerator.GetCurrentStageMapTheme();
            DeactiveFXPool pool = null;

            switch (mapTheme)
            {
                case eMapTheme.Space:
                    pool = troop_FlyShootFXBySpacePool;
                    break;

                case eMapTheme.Evil:
                    pool = troop_FlyShootFXByEvilPool;
                    break;

                default:
                    pool = troop_FlyShootFXPool;
                    break;
            }
            return pool;
        }
    }

    /// <summary>
    /// Chooses the effect pool for the troop shot trail in the same way.
    /// </summary>
    public static DeactiveFXPool TroopFireLocusFXPool
    {
        get
        {
            eMapTheme mapTheme = BattleMapGenerator.GetCurrentStageMapTheme();
            DeactiveFXPool pool = null;

            switch (mapTheme)
            {
                case eMapTheme.Space:
                    pool = troop_FireLocusFXBySpacePool;
                    break;

                case eMapTheme.Evil:
                    pool = troop_FireLocusFXByEvilPool;
                    break;

                default:
                    pool = troop_FireLocusFXPool;
                    break;
            }
            return pool;
        }
    }

    /// <summary>
    /// Chooses the missile launch effect pool in the same way.
    /// </summary>
    public static DeactiveFXPool TroopMissileShootFXPool
    {
        get
        {
            eMapTheme mapTheme = BattleMapGenerator.GetCurrentStageMapTheme();
            DeactiveFXPool pool = null;

            switch (mapTheme)
            {
                case eMapTheme.Space:
                    pool = troop_MissileShootFXBySpacePool;
                    break;

                case eMapTheme.Evil:
                    pool = troop_MissileShootFXByEvilPool;
                    break;

                default:
                    pool = troop_MissileShootFXPool;
                    break;
            }
            return pool;
        }
    }

    /// <summary>
    /// Chooses the missile impact effect pool in the same way.
    /// </summary>
    public static DeactiveFXPool TroopMissileHitFXPool
    {
        get
        {
            eMapTheme mapTheme = BattleMapGenerator.GetCurrentStageMapTheme();
            DeactiveFXPool pool = null;

            switch (mapTheme)
            {
                case eMapTheme.Space:
                    pool = troop_MissileHitFXBySpacePool;
                    break;

                case eMapTheme.Evil:
                    pool = troop_MissileHitFXByEvilPool;
                    break;

                default:
                    pool = troop_MissileHitFXPool;
                    break;
            }
            return pool;
        }
    }

    /// <summary>
    /// These variant pools are filled by InitializeItemPool and read through the properties above.
    /// </summary>
    private static DeactiveFXPool troop_MissileShootFXPool;
    private static DeactiveFXPool troop_MissileShootFXBySpacePool;
    private static DeactiveFXPool troop_MissileShootFXByEvilPool;

    private static DeactiveFXPool troop_MissileHitFXPool;
    private static DeactiveFXPool troop_MissileHitFXBySpacePool;
    private static DeactiveFXPool troop_MissileHitFXByEvilPool;

    /// <summary>
    /// Chooses the missile projectile pool by map theme. The three pools were built with
    /// ProjectilePool.CreatePool.
    /// </summary>
    public static ProjectilePool Troop_MissileProjectilePool
    {
        get
        {
            eMapTheme mapTheme = BattleMapGenerator.GetCurrentStageMapTheme();
            ProjectilePool pool = null;

            switch (mapTheme)
            {
                case eMapTheme.Space:
                    pool = troop_MissileProjectileBySpacePool;
                    break;

                case eMapTheme.Evil:
                    pool = troop_MissileProjectileByEvilPool;
                    break;

                default:
                    pool = troop_MissileProjectilePool;
                    break;
            }
            return pool;
        }
    }

    private static ProjectilePool troop_MissileProjectilePool;
    private static ProjectilePool troop_MissileProjectileBySpacePool;
    private static ProjectilePool troop_MissileProjectileByEvilPool;

    private static DeactiveFXPool troop_GroundShootFXPool;
    private static DeactiveFXPool troop_GroundShootFXBySpacePool;
    private static DeactiveFXPool troop_GroundShootFXByEvilPool;

    private static DeactiveFXPool troop_FlyShootFXPool;
    private static DeactiveFXPool troop_FlyShootFXBySpacePool;
    private static DeactiveFXPool troop_FlyShootFXByEvilPool;

    private static DeactiveFXPool troop_FireLocusFXPool;
    private static DeactiveFXPool troop_FireLocusFXBySpacePool;
    private static DeactiveFXPool troop_FireLocusFXByEvilPool;
    /// <summary>
    /// Runs the same invincibility button check as InitializeBattle whenever candy changes.
    /// </summary>
    public static void OnChagedCandy()
    {
        Bind.Battle.UISupportFires.CheckInvincibilityButton();
    }

    /// <summary>
    /// Holds the gold gathered since the last average update. It is cleared each time the average
    /// is recomputed.
    /// </summary>
    private static double gpmBuffer = 0;

    /// <summary>
    /// Removes the ad gold buff by dividing by ADGoldBuff. It also removes a game-speed buff: the
    /// cached ratio is in tenths, so 20 divides by 2.0, and values of 10 or less leave the amount
    /// unchanged. The normalized gold is buffered until a minute has passed, and the rate over that
    /// time is then blended in with weight 0.01. Example: before 1000, with 3000 over 1.5 minutes,
    /// gives a rate of 2000 and a new average of 1010.
    /// </summary>
    private static void CalcAverageGoldPerMinute(double amountThisTime)
    {
        amountThisTime = GameDB.IsActiveADGoldBuff ? amountThisTime / GameDB.ADGoldBuff : amountThisTime;
        float timeBuffRatio = (float)GameDB.GameSpeedBuffRatioCached / 10f;
        amountThisTime = GameDB.GameSpeedBuffRatioCached <= 10 ? amountThisTime : amountThisTime / timeBuffRatio;

        gpmBuffer += amountThisTime;

        float gpmInterval = 1f; // 1분 간격으로 계산
        TimeSpan deltaTime = App.Instance.CurrentTime - App.Instance.LastLootGoldTime;
        if (deltaTime.TotalMinutes < gpmInterval)
            return;

        double before = UserProperty.BeastGoldPerMinute;
        double enqueueRaw = gpmBuffer / deltaTime.TotalMinutes;

        // This moving average lets one unusual minute move the stored rate by only 1% of the
        // difference.
        double after = before * 0.99d + enqueueRaw * 0.01d;

        UserProperty.BeastGoldPerMinute = after;
        App.Instance.LastLootGoldTime = App.Instance.CurrentTime;
        gpmBuffer = 0;
    }


    /// <summary>
    /// Shows or hides both the stage label and the number text together. InitializeBattle is the
    /// only caller and passes true.
    /// </summary>
    private static void setActiveStageText(bool isActive)
    {
        Bind.Battle.Stage.gameObject.SetActive(isActive);
        Bind.Battle.StgaeNumberText.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Writes the decoded stage value. It is called during setup and inside the stage-change
    /// curtain, after CurrentStage has changed.
    /// </summary>
    private static void updateStageNumberUI()
    {
        LongEnc stageNumber = UserProperty.CurrentStage;
        Bind.Battle.StgaeNumberText.text = stageNumber.Value.ToString();
    }

    /// <summary>
    /// At level 999, no experience is added at all, not even to the stacked total. Below that
    /// level, experience carries over across levels: at level 5 needing 100, with 30 held and 250
    /// gained, the total of 280 becomes level 6 with 180, then level 7 with 30 if level 6 needs
    /// 150. Each level gained is queued to the lobby. No broadcast happens here.
    /// </summary>
    public static void AddExp(double exp)
    {
        if (UserProperty.AccountLevel.Value == 999)
        {
            return;
        }

        UserProperty.AccountEXP += exp;
        UserProperty.StackedAccountEXP += exp;
        double needExp = GameDB.AccountDic[UserProperty.AccountLevel.Value].EXP;
        while (UserProperty.AccountEXP >= needExp)
        {
            UserProperty.AccountLevel.Value++;
            UserProperty.AccountEXP -= needExp;

            needExp = GameDB.AccountDic[UserProperty.AccountLevel.Value].EXP;

            LobbyRuler.EnqueueAccountLevelUp(UserProperty.AccountLevel.Value);
        }
    }

    /// <summary>
    /// Raises both account events with the current level and the stacked experience. AddExp does
    /// not raise them itself.
    /// </summary>
    public static void RequestLevelUpBroadcast()
    {
        onUserLevelUpMIC.Say(UserProperty.AccountLevel.Value);
        onUpdateUserRankMIC.Say(UserProperty.StackedAccountEXP);
    }
}
