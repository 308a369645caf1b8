/*
 * Runs the lobby's beast pen. It spawns beast objects from saved data and keeps the live list
 * Babies in step with UserProperty.BeastInLobby. It merges two nearby beasts of the same type into
 * the next type and raises broadcasts so UI parts can react. The expected call order is Initialize
 * (subscriptions and UI parts), then LateInitialize (lane slot locks and auto features), then
 * LoadBeasts (spawning, which sets IsInitialized). Beast IDs are read as a type, ID / 10 * 10,
 * plus a last digit, where a last digit of 1 is handled as the mutant form. Every add or remove of
 * a beast raises onBeastCountChangeMic, whose subscriber redraws the count text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;

public class LobbyRuler {

    #region Broadcaster

    /// <summary>
    /// Static and shared by every LobbyRuler; RequestBeastLevelUpEvent raises it with the leveled
    /// ID after the matching stamina gauges are redrawn.
    /// </summary>
    private static Broadcaster<int>.MIC onBeastLevelUpMic = new Broadcaster<int>.MIC();

    /// <summary>
    /// Raised with the resulting ID after each union and by RequestAnnounceNewBeast; the handler in
    /// RegistSubscribes records discovery and raises the count change.
    /// </summary>
    private static Broadcaster<int>.MIC onUnionMic = new Broadcaster<int>.MIC();

    /// <summary>
    /// Raised only with IDs whose last digit is 1, from RequestBeastSummon, RequestAnnounceNewBeast
    /// and RequestUnion.
    /// </summary>
    private static Broadcaster<int>.MIC onMutantMic = new Broadcaster<int>.MIC();

    /// <summary>
    /// Carries no value; RemoveBeastBaby, RequestBeastSummon and the union handler raise it, and
    /// the subscriber calls RefreshBeastCountUI.
    /// </summary>
    private static Broadcaster.MIC onBeastCountChangeMic = new Broadcaster.MIC();

    #endregion

    /// <summary>
    /// One component per spawned lobby object, including battle slot beasts loaded by LoadBeasts;
    /// entries are added only in CreateBeastLobbyPrefab and removed in RemoveBeastBaby.
    /// </summary>
    public List<BeastSpirit> Babies = new List<BeastSpirit>();

    /// <summary>
    /// The three slot mics are raised only through the RequestSlot*Say methods below.
    /// </summary>
    Broadcaster<SlotEjectInfo>.MIC onSlotEjectMic = new Broadcaster<SlotEjectInfo>.MIC();

    Broadcaster<SlotEntryInfo>.MIC onSlotEntryMic = new Broadcaster<SlotEntryInfo>.MIC();

    Broadcaster<SlotSwapInfo>.MIC onSlotSwapMic = new Broadcaster<SlotSwapInfo>.MIC();


    /// <summary>
    /// UI parts are created eagerly; BossLibrary is initialized in LateInitialize rather than
    /// Initialize.
    /// </summary>
    public UILevelBeast LevelBeast = new UILevelBeast();
    public UILevelCreate LevelCreate = new UILevelCreate();
    public UILevelBattle LevelBattle = new UILevelBattle();
    public UILevelInvent LevelInvent = new UILevelInvent();

    public UIEquip EquipMaster = new UIEquip();

    public UIQuest QuestMaster = new UIQuest();

    public UIBookBeast BookBeast = new UIBookBeast();

    public UIBossLibrary BossLibrary = new UIBossLibrary();

    public UIShopIAPPart ShopIAPPart = new UIShopIAPPart();
    public UIShopGamePart ShopGamePart = new UIShopGamePart();
    public UIShopADPart ShopADPart = new UIShopADPart();

    public UIGameService GameService = new UIGameService();

    // 캐릭터 창에서 생명체를 직접 눌러서 창이 보이는 상태면 true.
    public bool IsOnClickBeast { get; set; } = false;

    public UILane BattleSlot = new UILane();

    /// <summary>
    /// Base scale multiplied by the per-type factor in GetBeastSize, e.g. factor 0.85 gives 5.95.
    /// </summary>
    public readonly float BeastSize = 7f;

    /// <summary>
    /// Read from GameHost.Bind on every access, so it works only once the lobby binding exists.
    /// </summary>
    public SubScene_Lobby LobbyBind { get => GameHost.Bind.Lobby; }

    public static Broadcaster<int> OnBeastLevelUpBroadcaster { get => onBeastLevelUpMic.Broadcaster; }

    public static Broadcaster<int> OnUnionBroadcaster { get => onUnionMic.Broadcaster; }

    public static Broadcaster<int> OnMutantBroadcaster { get => onMutantMic.Broadcaster; }

    public Broadcaster<SlotEjectInfo> OnSlotEjectBroadcaster { get => onSlotEjectMic.Broadcaster; }

    public Broadcaster<SlotEntryInfo> OnSlotEntryBroadcaster { get => onSlotEntryMic.Broadcaster; }

    public Broadcaster<SlotSwapInfo> OnSlotSwapBroadcaster { get => onSlotSwapMic.Broadcaster; }


    public static Broadcaster OnBeastCountChangeBroadcaster { get => onBeastCountChangeMic.Broadcaster; }


    /// <summary>
    /// Set true only at the end of LoadBeasts.
    /// </summary>
    public bool IsInitialized { get; set; } = false;

    /// <summary>
    /// FindSameSpirit refuses a union when the beast's type is at or above this value, and the
    /// bonus step in getUnionBabyID stays at or below it.
    /// </summary>
    int MaxUnionalbleBeast { get => GameHost.GameDB.MaxUnionalbleBeast; }

    /// <summary>
    /// Subscriptions are registered before the UI parts initialize, and the reward and notice
    /// objects start hidden.
    /// </summary>
    public void Initialize()
    {
        RegistSubscribes();
        
        // 보상 알림 오브젝트 비활성.
        LobbyBind.RewardNoticeQuest.SetActive(false);
        LobbyBind.RewardNoticeBook.SetActive(false);
        LobbyBind.RewardNoticeMain.SetActive(false);
        LobbyBind.RewardNoticeBoss.SetActive(false);

        LobbyBind.AccountLevelUp.gameObject.SetActive(false);
        LobbyBind.NewBeast.gameObject.SetActive(false);

        LevelBeast.Initialize();
        LevelCreate.Initialize();
        LevelBattle.Initialize();
        LevelInvent.Initialize();

        EquipMaster.Initialize();
        QuestMaster.Initialize();
        BookBeast.Initialize();
        ShopGamePart.Initialize();
        ShopADPart.Initialize();
        GameService.Initialize();
        BattleSlot.Initialize();
    }

    public void LateInitialize()
    {
        // Sets the lock state directly; the MaxClearStage subscription in RegistSubscribes only
        // starts unlock FX.
        BattleSlot.SetAllLaneSlotEnableState();

        // 베틀 슬롯의 해제 조건에 따라 잠금, 잠금 해제 상태를 변경해준다.
        Dictionary<int, UIBeastLaneSlot> laneSlotDic = GameHost.Bind.Lobby.LaneSlots;
        long maxClearStage = UserProperty.MaxClearStage.Value;

        foreach (var beastLaneSlot in laneSlotDic)
        {
            // A slot unlocks when the best cleared stage reaches its threshold, e.g. threshold 5
            // with stage 4 cleared stays locked; every lane slot key must exist in
            // LaneSlotUnlockStageDic or the indexer throws.
            if (maxClearStage >= GameHost.GameDB.LaneSlotUnlockStageDic[beastLaneSlot.Key])
            {
                // 슬롯 잠금 해제
                beastLaneSlot.Value.SetUnlockSlot();
            }
            else
            {
                // 잠금
                beastLaneSlot.Value.SetLockSlot();
            }
        }

        LobbyBind.AutoUnion.Initialze();

        LobbyBind.AutoCreator.Initialze();

        LobbyBind.BeastCreateSelector.Initialize();

        BossLibrary.Initialize();
    }

    public void LoadBeasts()
    {
        // 저장된 그리드 위치 주변에 비스트를 스폰 시킨다.
        UserProperty.BeastInLobby.ForEach(
            (BeastData b) =>
            {
                // 잘못된 데이터가 될 경우 무작위 위치 스폰.
                int gridX = (b.GridX >= 0 && b.GridX <= 9) ? b.GridX : UnityEngine.Random.Range(0, 10);
                int gridY = (b.GridY >= 0 && b.GridY <= 9) ? b.GridY : UnityEngine.Random.Range(0, 10);

                // Each component lies in [-0.5, 0.5] and is scaled by 0.4 below, so beasts land
                // within ±0.2 units of the cell position instead of stacking.
                Vector2 randomInGrid = new Vector2(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f);

                Vector2 spawnPos = GameHost.Bind.Lobby.GetLobbyPosByGrid(gridX, gridY) + randomInGrid * 0.4f;

                CreateBeastLobbyPrefab(b, spawnPos, ePawnState.Lobby_Idle);
            }
            );

        // 슬롯으로 지정된 Beast Spirit를 읽어 들인다.
        // 읽어 들인 Spirit들의 IsBattleMember를 true로 바꿔줘야 한다.
        foreach (var spirit in UserProperty.BeastSlots)
        {
            // Slot beasts spawn at the origin in Lobby_Picked state and are also added to Babies,
            // so they count toward the beast count.
            BeastSpirit spawned_Spirit = CreateBeastLobbyPrefab(spirit.Value, Vector2.zero, ePawnState.Lobby_Picked);
            BattleSlot.SetBeastSlotIconMode(spirit.Key, spawned_Spirit, false, true);
        }

        // Runs after every slot is filled so the active state reflects all loaded assignments.
        BattleSlot.CheckSlotActive();

        // The known max ID is updated before the lists reload so they see it.
        UserProperty.SetBeastKnownMaxID();
        RefreshBeastCountUI();
        RequestReloadBeastList();

        IsInitialized = true;
    }

    public void RegistSubscribes()
    {
        // On a first discovery this reloads the beast lists and creator upgrade info and queues
        // the new-beast window; the count change is raised either way.
        OnUnionBroadcaster.Subscribe(
          (int id) =>
          {
              bool isnew = false;

              UserProperty.SetBeastDiscovery( id, out isnew);
              if (isnew)
              {
                  RequestReloadBeastList();
                  LevelCreate.ItemDic[eLobbyStatus.CreatorUpgrade].ReloadInfo();

                  EnqueueNewBeast(id);
              }
              onBeastCountChangeMic.Say();
          }
          );

        OnBeastCountChangeBroadcaster.Subscribe(
            () =>
            {
                RefreshBeastCountUI();
            }
        );

        // Captured by the closure below, so the dictionary must already be bound when Initialize
        // runs.
        var laneSlotDic = GameHost.Bind.Lobby.LaneSlots;

        GameHost.OnUpdateMaxClearStageBroadcaster.Subscribe(
            () =>
            {
                long maxClearStage = UserProperty.MaxClearStage.Value;

                foreach (var beastLaneSlot in laneSlotDic)
                {
                    // Starts unlock FX for each slot whose threshold is met at the time of the
                    // broadcast.
                    if (maxClearStage >= GameHost.GameDB.LaneSlotUnlockStageDic[beastLaneSlot.Key])
                    {
                        beastLaneSlot.Value.SetUnlockFXStart();
                    }
                }
            }
            );

        // Starts the RecoveryBeast loop through UniRx; the returned subscription is discarded, so
        // nothing here stops it.
        Observable.FromCoroutine(RecoveryBeast).Subscribe();

        UILevelAccountWindow.OnCloseWindow.Subscribe(GameHost.GameDB.ReloadStatusValues);

        // The check uses the known max ID at registration time; afterwards the popup appears only
        // when a new-beast window closes while the known max ID equals one of the three listed
        // values.
        if (UserProperty.BeastKnownMaxID < 1000140)
        {
            UINewBeastWindow.OnCloseWindow.Subscribe(
                () =>
                {
                    if (UserProperty.BeastKnownMaxID == 1000090 ||
                        UserProperty.BeastKnownMaxID == 1000110 ||
                        UserProperty.BeastKnownMaxID == 1000130)
                    {
                        App.Instance.UI.ShowRatePopup();
                    }
                }
            );
        }
    }

    public void RefreshBeastCountUI()
    {
        // Babies.Count includes battle slot beasts, and it is shown against LobbySpace.
        GameHost.Bind.Lobby.BeastCount.text = Babies.Count.ToString();
        GameHost.Bind.Lobby.BeastMaxCount.text = GameHost.GameDB.LobbySpace.ToString();
    }

    /// <summary>
    /// id == beastId + level. 종류 ID, 레벨 만 지원 합니다.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetBabyCount(int id)
    {
        // Matches SelfData.ID exactly, so a type and its mutant form are counted separately;
        // returns 0 when none match.
        return Babies.FindAll(
            (BeastSpirit b) =>
            {
                return b.SelfData.ID == id;
            }
            ).Count;
    }

    /// <summary>
    /// 사육장 비스트 스폰 메인 메서드.
    /// </summary>
    /// <param name="babyData">스폰할 비스트의 데이터.</param>
    /// <param name="spawnPos"></param>
    /// <param name="startState"></param>
    /// <returns></returns>
    public BeastSpirit CreateBeastLobbyPrefab(BeastData babyData, Vector2 spawnPos, ePawnState startState)
    {
        //스폰 준비.
        int id = babyData.ID;
        // The prefab is chosen per ID, placed under BeastParent and named "{id}_{prefab name}".
        GameObject src = App.Instance.BeastElements.GetLobbyPrefab(id);
        GameObject spawned_spirit = MonoBehaviour.Instantiate(src) as GameObject;
        spawned_spirit.transform.SetParent(GameHost.Bind.Lobby.BeastParent.transform);
        spawned_spirit.transform.position = spawnPos;
        spawned_spirit.name = $"{id}_{src.name}";

        // Beast Spirit의 정보 삽입.
        BeastSpirit spirit = spawned_spirit.AddComponent<BeastSpirit>();
        // Data is set before the state, then size is applied from the type's factor.
        spirit.InitializeBeastData(babyData);
        spirit.InitializeBeastSpirit(startState);
        spirit.SetBeastSize(GetBeastSize(id));

        // 로비에서 날개 호출 제거
        if(id == 1000310 || id == 1000311 || id == 1000320 || id == 1000321 || id == 1000330 || id == 1000331)
        {
            // For the six listed IDs the lobby FX is switched off and its component removed from
            // the spawned object.
            BeastLobbyFXControl fxControl = spawned_spirit.GetComponent<BeastLobbyFXControl>();
            fxControl.OffFXOnLobby();
            UnityEngine.Object.Destroy(fxControl);
        }

        // Baby List 저장.
        Babies.Add(spirit);

        // Adds only to Babies; the saved list is left to callers, and AddNewBeastSpirit adds to it
        // before calling here.
        return spirit;
    }

    /// <summary>
    /// BattleSlot의 Entry 업데이트 없이 슬롯으로 들어 왔을 경우에 BeastSpirit의 카운트 체크를 위한 메서드.
    /// </summary>
    /// <param name="info"></param>
    public void RequestSlotEntrySay(SlotEntryInfo info)
    {
        // Raises the slot entry broadcast for listeners without touching BattleSlot.
        onSlotEntryMic.Say(info);
    }

    public void RequestSlotEjectSay(SlotEjectInfo info)
    {
        onSlotEjectMic.Say(info);
    }

    public void RequestSlotSwapSay(SlotSwapInfo info)
    {
        onSlotSwapMic.Say(info);
    }

    /// <summary>
    /// 뉴비 하나 소환. 사육장 빈좌석 체크를 미리 해주는 구간입니다.
    /// </summary>
    public BeastSpirit RequestBeastSummon(Vector2 pos)
    {
        // Always summons NewbieID; discovery is recorded first so the lists and new-beast queue
        // update before spawning.
        int id = GameHost.GameDB.NewbieID;

        // 등록된 비스트면 세이브에 빈 데이터를 넣어준다.
        bool isnew = false;

        UserProperty.SetBeastDiscovery(id,out isnew);
        if (isnew)
        {
            GameHost.LobbyRuler.RequestReloadBeastList();
            // 등록된 ID가 합성의 결과로 나온 신규 등록일 경우 신규 등록 큐에 넣어서 UI를 표시해준다.
            EnqueueNewBeast(id);

            // onMutantMic fires only on first discovery, while ShowMutantAlarm below runs on every
            // summon of a mutant ID.
            if(id % 10 == 1)
            {
                onMutantMic.Say(id);
            }
        }

        // 신규 등록이 일반 등종일 경우에만 발동하도록 한다.
        if (id % 10 == 1)
        {
            ShowMutantAlarm(id);
        }

        // 얘는 비스트 인벤토리에 추가 된다.
        BeastSpirit spirit = AddNewBeastSpirit(id, pos, 1f, ePawnState.Lobby_Spawn);        

        // Raised after spawning so the count text includes the new beast.
        onBeastCountChangeMic.Say();

        return spirit;
    }

    /// <summary>
    /// 신규 생성한 비스트는 기본값으로 활성될 뿐입니다.
    /// </summary>
    public BeastSpirit AddNewBeastSpirit(int beastID, Vector2 spawnPos, float staminaRate = 1f, ePawnState startState = ePawnState.Lobby_Spawn)
    {
        // Stamina is the type's maximum times the rate, e.g. max 100 and rate 0.5 give 50; the
        // serial is pre-incremented, so a SerialBeast of 41 gives the new beast 42.
        float maxStam = GameHost.GameDB.GetBeastMaxStamina(beastID);
        BeastData newData = new BeastData(beastID, ++UserProperty.SerialBeast, false, 0f);
        newData.Stamina = maxStam * staminaRate;

        // 신규 채용 Baby를 비스트 인벤토리에 추가한다.
        UserProperty.BeastInLobby.Add(newData);

        var baby = CreateBeastLobbyPrefab(newData, spawnPos, startState);

        return baby;
    }

    /// <summary>
    /// 특별한 조건도 없이 새 '장비품'을 장비 창고에 넣어줍니다.
    /// </summary>
    public void LootEquipItem( int situation, int equipItemID = -1)
    {
        // Situation is forced into 1..5, with any value outside it becoming 5; e.g. 3 selects word
        // 1901903, which is formatted into word 1901900.
        if(situation > 5 || situation < 1)
        {
            situation = 5;
        }

        string msg = App.Instance.Lang.Word(1901900);
        string situationMsg = App.Instance.Lang.Word(1901900 + situation);
        string attachedMsg = string.Format(msg, situationMsg);

        App.Instance.UI.ShowSplash(attachedMsg);

        LobbyBind.EquipEmphasis.Play();

        EquipMaster.LootEquipItem( equipItemID);
    }

    public void RewardEquipItem()
    {
        // Uses the same fixed situation word as situation 5, then loots without the stage limit.
        string msg = App.Instance.Lang.Word(1901900);
        string situationMsg = App.Instance.Lang.Word(1901905);
        string attachedMsg = string.Format(msg, situationMsg);

        App.Instance.UI.ShowSplash(attachedMsg);

        LootEquipItemIgnoreStage();
    }

    public void LootEquipItemIgnoreStage()
    {
        // The returned ID goes straight to EquipMaster.
        int goodGradeID = UIEquipCooker.GetAllRandomEquipItemIgnoreStage(3);
        EquipMaster.LootEquipItem(goodGradeID);
    }

    public bool IsEnoughMeatUnion(BeastSpirit baby)
    {
        int unionCost = GameHost.GameDB.GetBeastUnionCost(baby.ID);
        long meats = UserProperty.Meat.Value;

        // Equal meat counts as enough, e.g. 100 meat against a cost of 100 returns true.
        if (meats < unionCost)
        {
            return false;
        }

        return true;
    }

    public void RequestMenualUnion( BeastSpirit baby)
    {
        // Searches within 2 units with the error splash on; when no partner is found it returns
        // silently.
        BeastSpirit randomUnionBaby = FindSameSpirit(baby, 2f, true);

        if (randomUnionBaby == null)
        {
            return;
        }

        // The stage gate is checked before the meat cost, so a locked grade shows only the stage
        // message.
        if (IsStageUnionableBeastGrade(baby.ID) == false)
        {
            // 비스트 ID
            int stage = GameHost.GameDB.BeastDic[baby.ID].UnionableStage;

            // The beast name is wrapped in a rich-text color tag using its grade color, then
            // formatted with the required stage.
            string colorHex = ColorUtility.ToHtmlStringRGB(GameHost.GameDB.GetBeastGradeColor(baby.ID));
            string cvtWord = string.Format(@"<color=#{0}>{1}</color>", colorHex, App.Instance.Lang.Word(baby.ID));
            string msg = string.Format(App.Instance.Lang.Word(80000030), stage, cvtWord);

            App.Instance.UI.ShowSplash(msg);
        }
        else if(IsEnoughMeatUnion(baby) == false)
        {
            Sprite spr = App.Instance.UIElements.MeatIcon;
            int unionCost = GameHost.GameDB.GetBeastUnionCost(baby.ID);
            string msg = string.Format(App.Instance.Lang.Word(80000020), unionCost);

            App.Instance.UI.ShowSplash(msg, spr);
        }
        else
        {
            // Manual union places the result at the picked beast's position and spends meat by
            // default.
            RequestUnion(baby, randomUnionBaby, baby.transform.position, true);
        }
    }

    public bool IsStageUnionableBeastGrade(int id)
    {
        // 특정 스테이지에 도달하지 못했을 경우 false를 반환한다.
        int unionableStage = GameHost.GameDB.BeastDic[id].UnionableStage;

        // True once MaxClearStage reaches UnionableStage; the ID must exist in BeastDic.
        if( UserProperty.MaxClearStage.Value >= unionableStage)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public BeastSpirit FindSameSpirit(BeastSpirit baby, float unionDist, bool showErrorSplash)
    {
        Vector3 babyPos = baby.transform.position;

        Bounds babyColl = baby.Coll2D.bounds;
        Vector3 babyCenter = babyColl.center;
        // Reduces an ID to its type, e.g. 1000031 becomes 1000030, so a type and its mutant form
        // can pair.
        int babyNormalID = baby.ID / 10 * 10;

        // 일정 거리의 개체를 찾아낸다.
        BeastSpirit randomOne = Babies.Find(
            (BeastSpirit t) =>
            {
                // 잠금된 비스트는 찾지 않는다.
                if (t.SelfData.IsLock == true)
                {
                    return false;
                }
                // 전투원으로 지정된 비스트는 찾지 않는다.
                if (t.SelfData.IsBattleMember == true)
                {
                    return false;
                }

                // 원본과 일반화 된 번호가 다른 경우 제외 시킨다.
                int tID = t.SelfData.ID / 10 * 10;
                if (tID != babyNormalID)
                {
                    return false;
                }

                // 자기 자신은 제외 시킨다.
                if (t.SelfData == baby.SelfData)
                {
                    return false;
                }
                if (t.CurrentState == ePawnState.Lobby_Picked)
                {
                    return false;
                }

                // Distance is measured between collider bounds centers and the limit is inclusive,
                // e.g. exactly 2.0 passes for unionDist 2.
                Vector3 entityPos = t.Coll2D.bounds.center;
                Vector3 dist = entityPos - babyCenter;
                float distance = dist.magnitude;

                if (distance <= unionDist)
                {
                    return true;
                }

                return false;
            }
            );

        // List.Find returns the first match in Babies order, so the candidate is the earliest
        // qualifying beast.
        if (randomOne == null)
        {
            return null;
        }

        // The top-type check runs only after a partner is found, so the splash appears only when a
        // union would otherwise happen.
        if (babyNormalID >= MaxUnionalbleBeast)
        {
            if (showErrorSplash == true)
            {
                App.Instance.UI.ShowSplash(App.Instance.Lang.Word(80000021));
            }

            return null;
        }

        return randomOne;
    }


    /// <summary>
    /// 신규 비스트의 등장을 알린다.
    /// </summary>
    public void RequestAnnounceNewBeast(int beastID)
    {
        // Goes through the same union handler as a real union, so discovery and new-beast queueing
        // happen without spawning anything.
        onUnionMic.Say(beastID);

        bool isMutant = (beastID % 10 == 1);

        if( isMutant == true)
        {
            onMutantMic.Say(beastID);
        }
    }

    public void RequestUnion(BeastSpirit baby, BeastSpirit candid, Vector3 bonePos, bool isMenual, bool spendMeat = true)
    {
        // 합성 후의 평균 기력치 측정.
        float maxStam = GameHost.GameDB.GetBeastMaxStamina(baby.ID);
        // Average stamina as a share of the picked type's maximum, e.g. 60 and 40 with max 100
        // give 0.5 for the new beast.
        float unionStamRate = (baby.SelfData.Stamina + candid.SelfData.Stamina) / 2 / maxStam;

        bool isOver = false;

        // The new ID is computed while both source data objects are still in place.
        int newBeastID = getUnionBabyID(baby.SelfData, candid.SelfData, out isOver);

        // The result spawns in Idle before the sources are removed; the count change comes from
        // RemoveBeastBaby.
        AddNewBeastSpirit(newBeastID, bonePos, unionStamRate, ePawnState.Lobby_Idle);

        // Positions are captured before removal for the auto-union FX.
        Vector3 pickedPos = baby.transform.position;
        Vector3 candidPos = candid.transform.position;

        // 둘은 사라져 준다.
        RemoveBeastBaby(baby);
        RemoveBeastBaby(candid);

        // 장비 고급품 획득기회 제공
        GameHost.TryLootEquipItem(2);

        // Counted once per union, manual or automatic.
        UserProperty.BeastUnionCount.Value++;

        // 합성 메시지 보냄
        onUnionMic.Say(newBeastID);

        if (spendMeat == true)
        {
            // 미트를 차감한다.
            int cost = GameHost.GameDB.GetBeastUnionCost( baby.ID);
            // The cost uses the picked beast's ID, the same lookup IsEnoughMeatUnion checks.
            UserProperty.Meat.TakeOut(cost);

            Vector3 costSplashPos = bonePos;
            // The cost popup appears 2.75 units above the union point.
            costSplashPos.y += 2.75f;

            // 텍스트 팝업.
            App.Instance.UI.ShowPopMsg( $"-{cost.ToString()}", 0.6f, GameHost.Bind.MeatColor, costSplashPos, ePopMsgMoveType.Up, 5, 1f, 1f);
        }

        // Random.Range(2, 5) with ints yields 2, 3 or 4, so one of Lobby_Union2..4 plays.
        App.Instance.Sound.Fx.Play(eSFXType.UI, $"Lobby_Union{UnityEngine.Random.Range(2,5)}");

        bool isMutant = (newBeastID % 10 == 1);

        if (isMutant == true)
        {
            // 특수 합성 이펙트를 호출한다.
            GameHost.UnionMutantFXPool.PopObj(bonePos);
            onMutantMic.Say(newBeastID);
        }
        else
        {
            // 일반 합성 이펙트를 호출한다.
            GameHost.UnionNormalFXPool.PopObj(bonePos);
        }

        // Automatic unions add an effect linking both source positions and the result position.
        if( isMenual == false)
        {
            // 오토 합성인 경우 별도 이펙트를 띄워 준다.
            GameHost.UnionAutoFXPool.PopObj(pickedPos, candidPos, bonePos);
        }

        // isOver is set by getUnionBabyID when the bonus step skipped one type.
        if( isOver == true)
        {
            GameHost.UnionOverFXPool.PopObj(bonePos);
            App.Instance.Sound.Fx.Play(eSFXType.UI, $"Lobby_UpgradeBonus");
        }
    }

    /// <summary>
    /// Destroys the object, then removes it from both Babies and the saved list before raising the
    /// count change.
    /// </summary>
    public void RemoveBeastBaby(BeastSpirit baby)
    {
        // 비스트 Spirit의 정보를 지운다.
        UnityEngine.Object.Destroy(baby.gameObject);
        // Lobby.Babies에서 제거한다.
        Babies.Remove(baby);
        // 비스트 인벤토리에서 제거한다.
        UserProperty.BeastInLobby.Remove(baby.SelfData);

        onBeastCountChangeMic.Say();
    }

    /// <summary>
    /// 비스트 SpiritData를 이용해 삭제합니다.
    /// </summary>
    /// <param name="beastData"></param>
    public void RemoveBeastBaby(BeastData beastData)
    {
        // Matches by Serial, so a live beast with that serial must be in Babies; the saved entry
        // removed is the live object's SelfData.
        BeastSpirit baby = Babies.Find(b => b.SelfData.Serial == beastData.Serial);
        // 비스트 Spirit의 정보를 지운다.
        UnityEngine.Object.Destroy(baby.gameObject);
        // Lobby.Babies에서 제거한다.
        Babies.Remove(baby);
        // 비스트 인벤토리에서 제거한다.
        UserProperty.BeastInLobby.Remove(baby.SelfData);

        onBeastCountChangeMic.Say();
    }

    public void RequestBeastLevelUpEvent(int id)
    {
        // Only beasts with exactly this ID redraw their stamina gauge, since their maximum has
        // changed.
        Babies.ForEach(
            (BeastSpirit b) =>
            {
                // 레벨업 된 비스트의 ID와 비교한 후 일치할 경우 스태미너 게이지를 다시 그려준다.
                if( b.ID == id)
                {
                    b.SetStaminaGauge();
                }
            }
            );

        onBeastLevelUpMic.Say(id);
    }

    public void RequestReloadBeastList()
    {
        // Lists that depend on owned or discovered beasts.
        LevelBeast.ReloadInfo();
        BookBeast.ReloadInfo();
    }

    public void RequestReloadGoldUI()
    {
        // Views that show gold.
        LevelBeast.ReloadInfo();
        LevelBattle.ReloadInfo();
        ShopGamePart.ReloadInfoGold();
    }

    public void RequestReloadCandyUI()
    {
        // Views that show candy.
        LevelCreate.ReloadInfo();
        LevelBattle.ReloadInfo();
        LevelInvent.ReloadInfo();
        EquipMaster.ReloadByCandy();
        ShopGamePart.ReloadInfoCandy();
    }

    /// <summary>
    /// 캔디 획득으로 인해 배틀 비스트를 구입 가능해 졌을 경우, 장비품을 장착하는 등의 이벤트가 발생될 경우 이를 알리기 위해 강조 이펙트를 발동 시켜준다.
    /// </summary>
    /// <param name="activeRole"></param>
    public void RequestEquipActiveEmphasis(eBeastRole activeRole)
    {
        // 시연 시나리오에 의해 비스트 강조가 일어나도록 한다.
        bool isBeastEmpty = false;

        var battleSlotDic = GameHost.Bind.Lobby.LaneSlots.Values;

        foreach (var slot in battleSlotDic)
        {
            // 슬롯에 배정된 비스트의 경우 역활을 체크한다.
            if (slot.IsAssigned)
            {
                int battleBeastID = slot.AssignedSpirit.ID;

                eBeastRole role = GameHost.GameDB.BeastDic[battleBeastID].Role;

                if (role == activeRole)
                {
                    slot.RoleEmphasis();
                    isBeastEmpty = true;
                }
            }
        }

        if (isBeastEmpty == false)
        {
            return;
        }

        // 장비창에 장착되어 있는 장비들의 역활을 체크한다.
        var equipSlotDic = EquipMaster.SetSlotDic;

        foreach (var slot in equipSlotDic)
        {
            // 슬롯이 잠상태일 경우 제외.
            if( slot.Value.IsLocked)
            {
                continue;
            }

            // Locked and empty equip slots are skipped; only items of the active role are
            // emphasized.
            var equipedItem = EquipMaster.GetItemInSlot(slot.Key);

            if (equipedItem == null)
            {
                continue;
            }

            if (equipedItem.Role == activeRole)
            {
                slot.Value.RoleEmphasis();
            }
        }
    }

    /// <summary>
    /// 무턱대고 타입을 높이는 게 아니라 현재 클리어 스테이지와 업그레이드한 타입의 해금 정보를 대조해서 선택해 준다.
    /// </summary>
    /// <returns></returns>
    int getUnionBabyID(BeastData pickData, BeastData candidData, out bool isOver)
    {
        // 타입 업
        int unionType = (pickData.ID / 10 * 10);

        bool isMutant = (pickData.ID % 10 == 1 && candidData.ID % 10 == 1);

        int candidType = unionType + 10;

        isOver = false;

        // 추가 업그레이드 확률에 당첨되었고, 해금 조건을 만족할 경우 한 단계 더 올린다.
        if (UnityEngine.Random.value < GameHost.GameDB.UpgradeChance &&
            candidType + 10 <= UserProperty.BeastKnownMaxID &&
            candidType + 10 <= MaxUnionalbleBeast &&
            IsStageUnionableBeastGrade(candidType + 10) == true)
        {
            App.Instance.UI.ShowSplash(App.Instance.Lang.Word(1000002));
            candidType += 10;
            isOver = true;
        }

        // Two mutant parents add 0.2 to the DB chance, e.g. 0.05 becomes 0.25.
        float mutantOption = (isMutant == true) ? 0.2f : 0f;
        // Final BeastID Decide
        float finalMutantRate = GameHost.GameDB.GetMutantChance(candidType) + mutantOption;

        // candidType is still a multiple of 10 at this point, so a successful roll turns 1000050
        // into 1000051.
        if (UnityEngine.Random.value < finalMutantRate && (candidType % 10 == 0))
        {
            // 돌연 변이
            candidType++;
        }

        // The alarm shows here; RequestUnion separately raises onMutantMic.
        if (candidType % 10 == 1)
        {
            ShowMutantAlarm(candidType);
        }

        return candidType;
    }

    IEnumerator RecoveryBeast()
    {
        while (true)
        {
            // Waits 1.5 seconds of unscaled time, so time scale doesn't slow recovery.
            yield return new WaitForSecondsRealtime(1.5f);

            // One beast recovers per frame, and only active objects recover; Count is re-read each
            // step, so the loop adapts if Babies changes mid-pass.
            for (int i = 0; i < Babies.Count; i++)
            {
                if (Babies[i].gameObject.activeSelf)
                {
                    Babies[i].RecoveryStamina();
                }
                yield return null;
            }

            // Between passes, recovery waits out any pause.
            while (App.Instance.IsPaused == true)
            {
                yield return null;
            }
        }
    }

    public void SetLobbyBeastFullStamina()
    {
        for (int i = 0; i < Babies.Count; i++)
        {
            // Runs on every beast, including battle slot beasts.
            Babies[i].RecoveryFullStamina();
        }
    }

    public void RequestBeastGetawayFromCreator()
    {
        for (int i = 0; i < Babies.Count; i++)
        {
            Vector3 entityPos = Babies[i].transform.position;

            // Beasts whose position is inside the creator area switch to Lobby_OutFence.
            if(GameHost.Bind.Lobby.IsOutsideCreator(entityPos) == false)
            {
                Babies[i].SetCurrentState(ePawnState.Lobby_OutFence, false);
            }
        }
    }

    public void RequestBeastTouchEnable()
    {
        Babies.ForEach(
            (BeastSpirit b) =>
            {
                // Colliders drive touch input here; FindSameSpirit also reads their bounds.
                b.Coll2D.enabled = true;
            }
            );
    }

    public void RequestBeastTouchDisable()
    {
        Babies.ForEach(
            (BeastSpirit b) =>
            {
                b.Coll2D.enabled = false;
            }
            );
    }

    public void ShowMutantAlarm(int mutantID)
    {
        // Formats word 1000001 with the names of ID - 1 and ID, e.g. 1000041 uses the names of
        // 1000040 and 1000041, so a mutant ID is expected.
        string msgOri = App.Instance.Lang.Word(1000001);
        // name formatting
        string nameJuvenile = App.Instance.Lang.Word(mutantID - 1);
        string nameAdult = App.Instance.Lang.Word(mutantID);

        msgOri = string.Format(msgOri, nameJuvenile, nameAdult);

        App.Instance.UI.ShowSplash(msgOri);

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_Mutant");
    }

    #region account lvup and New beast Notice

    public void EnqueueAccountLevelUp(int lv)
    {
        // The level is queued first and shown only if no level-up window is open.
        UserProperty.AccountLevelUpQueue.Enqueue(lv);
        ShowAccountLevelUpWindow();
    }

    public void ShowAccountLevelUpWindow()
    {
        if (UserProperty.AccountLevelUpQueue.Count == 0)
        {
            // 주의 ! 계정 레벨업과 노티스UI LibraryOpen은 Mutual Exclusion 이므로 다음 순서를 스킵한다 
            App.Instance.GameService.ListenToIncreaseEXP();
            return;
        }

        // While a window is open the level stays queued; candy and meat are added only in the
        // close callback, along with the level text.
        if (LobbyBind.AccountLevelUp.IsWindowOpen == false)
        {
            int showLv = UserProperty.AccountLevelUpQueue.Dequeue();

            AccountDB src = GameHost.GameDB.AccountDic[showLv];
            int candy = src.CandyReward;
            int meat = src.MeatReward;

            LobbyBind.AccountLevelUp.ShowWindow(showLv, candy, meat,
            () =>
            {
                UserProperty.Candy.Value += candy;
                UserProperty.Meat.Value += meat;
                LobbyBind.Level.text = showLv.ToString();
            }
            );
        }
    }

    public void EnqueueNewBeast(int id)
    {
        // Same queue pattern as account level-ups, with the first-union candy reward granted on
        // close.
        UserProperty.NewBeastQueue.Enqueue(id);
        ShowNewBeastWindow();
    }

    public void ShowNewBeastWindow()
    {
        if (UserProperty.NewBeastQueue.Count == 0)
        {
            return;
        }

        if (LobbyBind.NewBeast.IsWindowOpen == false)
        {
            int showBeastId = UserProperty.NewBeastQueue.Dequeue();
            // BeastDic must contain the queued ID.
            int candy = GameHost.GameDB.BeastDic[showBeastId].FirstUnionReward;

            LobbyBind.NewBeast.ShowWindow(showBeastId, candy,
                () =>
                {
                    UserProperty.Candy.Value += candy;
                }
            );
        }
    }

    #endregion

    /// <summary>
    /// '종류' ID 값을 받아서 로비에서 사용될 사이즈로 사전을 통해 변환시켜 준다.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public float GetBeastSize(int id)
    {
        // A type and its mutant form share a factor, and unlisted IDs use 0.85; e.g. 1000030 gives
        // 0.63 × 7 = 4.41.
        float size = 1f;

        if (id == 1000010 || id == 1000011)
        {
            size = 1f;
        }
        else if (id == 1000020 || id == 1000021)
        {
            size = 0.85f;
        }
        else if (id == 1000030 || id == 1000031)
        {
            size = 0.63f;
        }
        else if (id == 1000040 || id == 1000041)
        {
            size = 0.8f;
        }
        else if (id == 1000050 || id == 1000051)
        {
            size = 0.875f;
        }
        else if (id == 1000060 || id == 1000061)
        {
            size = 0.7f;
        }
        else if (id == 1000070 || id == 1000071)
        {
            size = 0.85f;
        }
        else if (id == 1000080 || id == 1000081)
        {
            size = 0.75f;
        }
        else if (id == 1000090 || id == 1000091)
        {
            size = 0.85f;
        }
        else if (id == 1000100 || id == 1000101)
        {
            size = 0.875f;
        }
        else if (id == 1000110 || id == 1000111)
        {
            size = 0.85f;
        }
        else if (id == 1000120 || id == 1000121)
        {
            size = 0.7f;
        }
        else if (id == 1000130 || id == 1000131)
        {
            size = 0.85f;
        }
        else if (id == 1000140 || id == 1000141)
        {
            size = 0.85f;
        }
        else if (id == 1000150 || id == 1000151)
        {
            size = 0.7f;
        }
        else if (id == 1000160 || id == 1000161)
        {
            size = 0.8f;
        }
        else if (id == 1000170 || id == 1000171)
        {
            size = 0.85f;
        }
        else if (id == 1000180 || id == 1000181)
        {
            size = 0.8f;
        }
        else if (id == 1000190 || id == 1000191)
        {
            size = 0.8f;
        }
        else if (id == 1000200 || id == 1000201)
        {
            size = 0.8f;
        }
        else if (id == 1000230 || id == 1000231)
        {
            size = 0.7f;
        }
        else if (id == 1000240 || id == 1000241)
        {
            size = 0.675f;
        }
        else if (id == 1000250 || id == 1000251)
        {
            size = 0.75f;
        }
        else if (id == 1000260 || id == 1000261)
        {
            size = 0.775f;
        }
        else if (id == 1000270 || id == 1000271)
        {
            size = 0.8f;
        }
        else if (id == 1000280 || id == 1000281)
        {
            size = 0.8f;
        }
        else if (id == 1000290 || id == 1000291)
        {
            size = 0.75f;
        }
        else if (id == 1000300 || id == 1000301)
        {
            size = 0.75f;
        }
        else if (id == 1000310 || id == 1000311)
        {
            size = 0.775f;
        }
        else if (id == 1000320 || id == 1000321)
        {
            size = 0.775f;
        }
        else if (id == 1000330 || id == 1000331)
        {
            size = 0.69f;
        }
        else if (id == 1000340 || id == 1000341)
        {
            size = 0.725f;
        }
        else if (id == 1000350 || id == 1000351)
        {
            size = 0.615f;
        }
        else
        {
            size = 0.85f;
        }

        // Multiplied by BeastSize, so the factor is relative.
        return BeastSize * size;
    }

    public void SetSpiritUIAnimationSpeed()
    {
        Babies.ForEach(b =>
        {
            // Speed varies by ±5% around 1, e.g. a roll of 0.75 gives 1.025, and dividing by
            // timeScale keeps playback at a steady real-time pace, e.g. timeScale 2 halves it to
            // 0.5125.
            b.Animator.speed = (((UnityEngine.Random.value - 0.5f) * 0.1f) + 1f) / Time.timeScale;
        });
    }
}
