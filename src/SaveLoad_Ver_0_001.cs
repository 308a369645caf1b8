/*
 * Copies the base set of player state held in UserProperty's static members into a dictionary
 * keyed by eDataKey, and restores it from a dictionary keyed by those keys' names. Save unwraps
 * value wrappers and IntEnc dictionaries into plain numbers and turns queues into arrays. Load
 * runs a fixed series of group loaders, from lobby to save version, and most of them read values
 * back through Convert so the stored numeric type does not matter. Most keys are required and a
 * missing one throws; only the auto-union, auto-create and purchased-package entries are optional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static UserProperty;

/// <summary>
/// Writes and reads the keys of the first save version through the ISaveLoadByVersion Save/Load
/// pair; it holds no state of its own and works only on UserProperty.
/// </summary>
public class SaveLoad_Ver_0_001 : ISaveLoadByVersion
{
    public SaveLoad_Ver_0_001()
    {
    }

    /// <summary>
    /// Every entry goes in with Dictionary.Add, which throws ArgumentException if the key is
    /// already present, so none of these keys may be in the dictionary yet. Load looks keys up by
    /// each eDataKey's name, so whatever writes this dictionary out must store the keys as those
    /// names.
    /// </summary>
    public void Save(Dictionary<eDataKey, object> wholeSaveData)
    {
        // 로비 기능 레벨
        wholeSaveData.Add(eDataKey.Lobby_FuncLevel, toSaveableObject(LobbyFuncLevel));

        // 로비 크리에이터 스택
        wholeSaveData.Add(eDataKey.Lobby_CreatorStack, CreatorStack.Value);

        // 로비의 비스트
        wholeSaveData.Add(eDataKey.Beast_BeastLobby, GetBeastInLobbyData());

        // 슬롯의 비스트
        wholeSaveData.Add(eDataKey.Beast_BeastSlots, GetBeastSlotData());

        // 육성소 보유 여부
        wholeSaveData.Add(eDataKey.Beast_BeastFirmKnown, BeastKnownDic);

        // 육성소 레벨
        wholeSaveData.Add(eDataKey.Beast_BeastFirmLevel, toSaveableObject(BeastLevel));

        // 비스트 최신 시리얼
        wholeSaveData.Add(eDataKey.Property_BeastLastSerial, SerialBeast);

        // 골드
        wholeSaveData.Add(eDataKey.Property_Gold, Gold.Value);

        // 캔디
        wholeSaveData.Add(eDataKey.Property_Candy, Candy.Value);

        // 고기
        wholeSaveData.Add(eDataKey.Property_Meat, Meat.Value);

        // 패키지 구매 여부
        wholeSaveData.Add(eDataKey.Property_PurchasedPackage, PurchasedPackages);

        // 광고 제거 구매 여부
        wholeSaveData.Add(eDataKey.Property_RemoveAD, BuyRemoveAD);

        // 튜토리얼 진행상황
        wholeSaveData.Add(eDataKey.Property_Tutorial, Tutorial);

        // 진행 중 스테이지
        wholeSaveData.Add(eDataKey.Score_CurrentStage, CurrentStage.Value);

        // 합성 횟수
        wholeSaveData.Add(eDataKey.Score_CompositeCount, CompositeCount.Value);

        // 저장 시간
        wholeSaveData.Add(eDataKey.Time_SavedTime, LastSavedTime);

        // 최신 백업 시간
        wholeSaveData.Add(eDataKey.Time_LastBackupedTime, LastBackupedTime);

        // 백업 슬롯
        wholeSaveData.Add(eDataKey.Option_BackupSlot, BackupSlot);

        // 배틀 진행 수치
        wholeSaveData.Add(eDataKey.Battle_FuncLevel, toSaveableObject(BattleFuncLevel));

        // 인벤 레벨
        wholeSaveData.Add(eDataKey.Invent_Level, GetInventLevelData());

        // 퀘스트 레벨
        wholeSaveData.Add(eDataKey.Quest_Level, toSaveableObject(QuestLevel));

        // 오버클럭
        wholeSaveData.Add(eDataKey.Lobby_OverClockRemainTime, OverClockRemainTime);
        // Wrapped counters are saved by their Value, so the save holds plain numbers, and the load
        // methods write them back through the same Value property.
        wholeSaveData.Add(eDataKey.Lobby_OverClockExecuteCount, OverClockExecuteCount.Value);

        // 오토유니온
        wholeSaveData.Add(eDataKey.Lobby_ActiveAutoUnion, ActiveAutoUnion);
        wholeSaveData.Add(eDataKey.Lobby_ActiveAutoCreate, ActiveAutoCreate);

        // 비스트 도감 보상 지급 기록
        wholeSaveData.Add(eDataKey.Beast_BookRewardPayRecord, BeastBookRewardPayRecord);
        wholeSaveData.Add(eDataKey.Beast_BeastGoldPerMinute, BeastGoldPerMinute);
        wholeSaveData.Add(eDataKey.Beast_SummonCount, BeastSummonCount.Value);
        wholeSaveData.Add(eDataKey.Beast_UnionCount, BeastUnionCount.Value);

        //장비 언락 관련 정보
        wholeSaveData.Add(eDataKey.Equip_UnlockInventSlotCount, EquipUnlockInvenSlotCount.Value);

        //장비 데이터
        wholeSaveData.Add(eDataKey.Equip_EquipList, GetEquipListData());

        //장비 시간 정보
        wholeSaveData.Add(eDataKey.Equip_LastCookTotalTime, EquipLastCookTotalTime);

        // 장비 획득 개수 및 장비 제작 개수
        wholeSaveData.Add(eDataKey.Equip_LootCount, EquipLootCount.Value);
        wholeSaveData.Add(eDataKey.Equip_CookCount, EquipCookCount.Value);

        //최대 clear stage
        wholeSaveData.Add(eDataKey.Score_MaxClearStage, MaxClearStage.Value);

        // 지원 사격 사용 횟수
        wholeSaveData.Add(eDataKey.Score_UseSupportFireCount, UseSupportFireCount.Value);

        // 계정 EXP
        wholeSaveData.Add(eDataKey.Score_AccountEXP, AccountEXP);

        // 레벨 업에 경험치가 충분해도 보상 시엔 보류된 경험치
        wholeSaveData.Add(eDataKey.Score_StackedAccountEXP, StackedAccountEXP);

        // 계정 레벨
        wholeSaveData.Add(eDataKey.Score_AccountLevel, AccountLevel.Value);

        //레벨업 이력 큐
        int[] temp = AccountLevelUpQueue.ToArray();
        // ToArray lists the queue from head to tail, and loadScore enqueues the items in list
        // order, so pending entries come back in the order they were queued.
        wholeSaveData.Add(eDataKey.Score_AccountLevelUpQueue, temp);

        //신규 비스트 획득 이력 큐
        int[] temp2 = NewBeastQueue.ToArray();
        wholeSaveData.Add(eDataKey.Score_NewBeastQueue, temp2);

        //BossClearInfo
        wholeSaveData.Add(eDataKey.Score_BossClearInfo, GetBossClearInfosData());

        // 고기상점 버프 종료일자
        wholeSaveData.Add(eDataKey.Time_ShopSpeedBuffFinishTime, ShopSpeedBuffFinishTime);

        // 쿨타임
        Dictionary<eCoolTime, DateTime> copied = new Dictionary<eCoolTime, DateTime>(CoolTimeFinishDic);
        // BattleAssistD is removed from a copy, so the live CoolTimeFinishDic keeps its entry
        // while the save never holds it; loadTime skips the same member.
        copied.Remove(eCoolTime.BattleAssistD);
        wholeSaveData.Add(eDataKey.Time_CoolTimeFinishDic, copied);

        // 세이브 파일 버전
        wholeSaveData.Add(eDataKey.SaveFileVersion, LoadedSaveVersionInt);
    }

    /// <summary>
    /// Collections such as BeastInLobby, BeastSlots, EquipList, PurchasedPackages and both queues
    /// are appended to, not cleared, so loading into filled ones keeps the old items next to the
    /// loaded ones. BossClearInfos is the only collection cleared first.
    /// </summary>
    public void Load(Dictionary<string, object> wholeLoadData)
    {
        loadLobby(wholeLoadData);
        loadBeast(wholeLoadData);
        loadEquip(wholeLoadData);
        loadProperty(wholeLoadData);
        loadScore(wholeLoadData);
        loadTime(wholeLoadData);
        loadOption(wholeLoadData);
        loadEtc(wholeLoadData);
    }

    private static void loadLobby(Dictionary<string, object> dataDic)
    {
        // 로비 기능 레벨
        Dictionary<string, object> lobbyFuncLevels = (Dictionary<string, object>)dataDic[eDataKey.Lobby_FuncLevel.ToString()];
        // The loop walks every eLobbyStatus member instead of the saved keys, so each member needs
        // an entry both in the save and in LobbyFuncLevel, or KeyNotFoundException is thrown.
        // Saved keys with no matching member are ignored.
        foreach (eLobbyStatus t in Enum.GetValues(typeof(eLobbyStatus)))
        {
            LobbyFuncLevel[t].Value = Convert.ToInt32(lobbyFuncLevels[t.ToString()]);
        }

        // 배틀 기능 레벨
        Dictionary<string, object> battleFuncLevels = (Dictionary<string, object>)dataDic[eDataKey.Battle_FuncLevel.ToString()];
        // The same rule holds here: every eBattleItem member must be present both in the save and
        // in BattleFuncLevel.
        foreach (eBattleItem t in Enum.GetValues(typeof(eBattleItem)))
        {
            BattleFuncLevel[t].Value = Convert.ToInt32(battleFuncLevels[t.ToString()]);
        }

        // 인벤 레벨
        Dictionary<string, object> inventDic = (Dictionary<string, object>)dataDic[eDataKey.Invent_Level.ToString()];
        foreach (eInvent inventKey in Enum.GetValues(typeof(eInvent)))
        {
            Dictionary<string, object> singleInventData = (Dictionary<string, object>)inventDic[inventKey.ToString()];
            // The constructor gets the enum key, but Type is then overwritten from the saved name;
            // Enum.Parse throws ArgumentException if that name is not an eInvent member.
            UserInventData data = new UserInventData(inventKey);
            data.Type = (eInvent)Enum.Parse(typeof(eInvent), (string)singleInventData[eInventData.Type.ToString()]);
            data.Level = Convert.ToInt32(singleInventData[eInventData.Level.ToString()]);
            data.LastLevelUpTime = Convert.ToDateTime(singleInventData[eInventData.LastLevelUpTime.ToString()]);

            // The whole entry is replaced, so no field of the previous UserInventData survives.
            InventLevel[inventKey] = data;
        }

        //퀘스트 레벨
        Dictionary<string, object> questLevelDic = (Dictionary<string, object>)dataDic[eDataKey.Quest_Level.ToString()];
        // Every eQuest member must be in the saved map and in QuestLevel, as with the lobby
        // levels.
        foreach (eQuest eReward in Enum.GetValues(typeof(eQuest)))
        {
            QuestLevel[eReward].Value = Convert.ToInt32(questLevelDic[eReward.ToString()]);
        }

        // 크리에이터 스택
        int creatorStack = Convert.ToInt32(dataDic[eDataKey.Lobby_CreatorStack.ToString()]);
        CreatorStack.Value = creatorStack;

        // 오버클럭
        double overclockTime = Convert.ToDouble(dataDic[eDataKey.Lobby_OverClockRemainTime.ToString()]);
        OverClockRemainTime = overclockTime;
        int overclockCount = Convert.ToInt32(dataDic[eDataKey.Lobby_OverClockExecuteCount.ToString()]);
        OverClockExecuteCount.Value = overclockCount;

        // 비스트 도감 보상 지급 기록
        Dictionary<string, object> bookRewardPayRecord = (Dictionary<string, object>)dataDic
            [eDataKey.Beast_BookRewardPayRecord.ToString()];
        // The loaded dictionary is string-keyed, so each record number is converted to int.
        // Entries are set through the indexer, so a record missing from the save keeps its current
        // value and is not reset.
        foreach (KeyValuePair<string, object> pair in bookRewardPayRecord)
        {
            int key = Convert.ToInt32(pair.Key);
            bool isPaid = Convert.ToBoolean(pair.Value);

            BeastBookRewardPayRecord[key] = isPaid;
        }

        // 비스트 골드 분당 획득량
        double beastGoldPerMinute = Convert.ToDouble(dataDic[eDataKey.Beast_BeastGoldPerMinute.ToString()]);
        BeastGoldPerMinute = beastGoldPerMinute;

        // 오토유니온
        if (dataDic.ContainsKey(eDataKey.Lobby_ActiveAutoUnion.ToString()))
        {
            // This value is read only when the key exists; otherwise ActiveAutoUnion keeps its
            // value from before Load, and ActiveAutoCreate below follows the same rule.
            bool activeAutoUnion = Convert.ToBoolean(dataDic[eDataKey.Lobby_ActiveAutoUnion.ToString()]);
            ActiveAutoUnion = activeAutoUnion;
        }

        if (dataDic.ContainsKey(eDataKey.Lobby_ActiveAutoCreate.ToString()))
        {
            bool activeAutoCreate = Convert.ToBoolean(dataDic[eDataKey.Lobby_ActiveAutoCreate.ToString()]);
            ActiveAutoCreate = activeAutoCreate;
        }
    }

    private static void loadBeast(Dictionary<string, object> dataDic)
    {
        // All four beast entries are required; a missing one throws KeyNotFoundException before
        // any beast is loaded.
        List<object> beastInLobbyList = (List<object>)dataDic[eDataKey.Beast_BeastLobby.ToString()];
        Dictionary<string, object> beastSlots = (Dictionary<string, object>)dataDic[eDataKey.Beast_BeastSlots.ToString()];
        Dictionary<string, object> beastKnownDic = (Dictionary<string, object>)dataDic[eDataKey.Beast_BeastFirmKnown.ToString()];
        Dictionary<string, object> beastLevel = (Dictionary<string, object>)dataDic[eDataKey.Beast_BeastFirmLevel.ToString()];

        // Each lobby entry is a map keyed by eBeast member names. The direct (bool) cast on IsLock
        // needs a boxed bool, and any other stored type throws InvalidCastException. Only lobby
        // beasts receive grid coordinates.
        for (int i = 0; i < beastInLobbyList.Count; i++)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)beastInLobbyList[i];
            BeastData beastData = new BeastData(
                Convert.ToInt32(data[eBeast.ID.ToString()]),
                Convert.ToUInt64(data[eBeast.Serial.ToString()]),
                (bool)data[eBeast.IsLock.ToString()],
                Convert.ToSingle(data[eBeast.Stamina.ToString()]));
            int gridX = Convert.ToInt32(data[eBeast.LobbyGridX.ToString()]);
            int gridY = Convert.ToInt32(data[eBeast.LobbyGridY.ToString()]);

            beastData.SetGrid(gridX, gridY);
            BeastInLobby.Add(beastData);
        }

        // Slot keys are slot numbers stored as strings. BeastSlots.Add throws ArgumentException if
        // that slot number is already present.
        foreach (KeyValuePair<string, object> pair in beastSlots)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)pair.Value;

            BeastData beastData = new BeastData(
                Convert.ToInt32(data[eBeast.ID.ToString()]),
                Convert.ToUInt64(data[eBeast.Serial.ToString()]),
                Convert.ToBoolean(data[eBeast.IsLock.ToString()]),
                Convert.ToSingle(data[eBeast.Stamina.ToString()]));
            int key = Convert.ToInt32(pair.Key);

            BeastSlots.Add(key, beastData);
        }

        // Indexer assignment adds or overwrites, so keys absent from the save keep their earlier
        // flags.
        foreach (KeyValuePair<string, object> pair in beastKnownDic)
        {
            int key = Convert.ToInt32(pair.Key);
            bool value = Convert.ToBoolean(pair.Value);

            BeastKnownDic[key] = value;
        }

        // BeastLevel[key] is read before its Value is set, so every saved key must already exist
        // in BeastLevel or KeyNotFoundException is thrown.
        foreach (KeyValuePair<string, object> pair in beastLevel)
        {
            int key = Convert.ToInt32(pair.Key);
            int level = Convert.ToInt32(pair.Value);

            BeastLevel[key].Value = level;
        }

        // 비스트 소환 횟수
        ulong beastSummonCount = Convert.ToUInt64(dataDic[eDataKey.Beast_SummonCount.ToString()]);
        // The count is converted to UInt64, so a negative stored count makes Convert throw
        // OverflowException; the union count below is handled the same way.
        BeastSummonCount.Value = beastSummonCount;

        // 비스트 합체 횟수
        ulong beastUnionCount = Convert.ToUInt64(dataDic[eDataKey.Beast_UnionCount.ToString()]);
        BeastUnionCount.Value = beastUnionCount;
    }

    private static void loadEquip(Dictionary<string, object> dataDic)
    {
        // 언락된 인벤 슬롯 
        int unlockEquipInvenCount = Convert.ToInt32(dataDic[eDataKey.Equip_UnlockInventSlotCount.ToString()]);
        EquipUnlockInvenSlotCount.Value = unlockEquipInvenCount;

        //장비 
        List<object> equipList = (List<object>)dataDic[eDataKey.Equip_EquipList.ToString()];
        // Each equipment entry is a map of ID, Level and Place keyed by eEquip names, and the
        // entries are appended to EquipList in saved order.
        for (int i = 0; i < equipList.Count; i++)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)equipList[i];
            
            int id = Convert.ToInt32(data[eEquip.ID.ToString()]);
            int level = Convert.ToInt32(data[eEquip.Level.ToString()]);
            int place = Convert.ToInt32(data[eEquip.Place.ToString()]);

            EquipData equipData = new EquipData(id, level, place);
            EquipList.Add(equipData);
        }

        //시간 정보
        double lastTotalTime = Convert.ToDouble(dataDic[eDataKey.Equip_LastCookTotalTime.ToString()]);
        EquipLastCookTotalTime = lastTotalTime;

        // 장비 획득 개수 및 장비 제작 개수
        ulong lootCount = Convert.ToUInt64(dataDic[eDataKey.Equip_LootCount.ToString()]);
        EquipLootCount.Value = lootCount;
        
        ulong cookCount = Convert.ToUInt64(dataDic[eDataKey.Equip_CookCount.ToString()]);
        EquipCookCount.Value = cookCount;
    }

    private static void loadScore(Dictionary<string, object> dataDic)
    {
        // Stage values are read as Int64, while the support-fire count and account level use
        // Int32; a stored number outside the target range makes Convert throw OverflowException.
        long currentStage = Convert.ToInt64(dataDic[eDataKey.Score_CurrentStage.ToString()]);
        CurrentStage.Value = currentStage;

        long maxClearStage = Convert.ToInt64(dataDic[eDataKey.Score_MaxClearStage.ToString()]);
        MaxClearStage.Value = maxClearStage;

        long compositeCount = Convert.ToInt64(dataDic[eDataKey.Score_CompositeCount.ToString()]);
        CompositeCount.Value = compositeCount;

        // 지원 사격 사용 횟수
        int useSupportFireCount = Convert.ToInt32(dataDic[eDataKey.Score_UseSupportFireCount.ToString()]);
        UseSupportFireCount.Value = useSupportFireCount;

        // 계정 EXP
        double accountEXP = Convert.ToDouble(dataDic[eDataKey.Score_AccountEXP.ToString()]);
        AccountEXP = accountEXP;

        // 레벨 업에 경험치가 충분해도 보상 시엔 보류된 경험치
        double stackedAccountEXP = Convert.ToDouble(dataDic[eDataKey.Score_StackedAccountEXP.ToString()]);
        StackedAccountEXP = stackedAccountEXP;

        // 계정 레벨
        int accountLevel = Convert.ToInt32(dataDic[eDataKey.Score_AccountLevel.ToString()]);
        AccountLevel.Value = accountLevel;

        //레벨업 스택
        List<object> accountLevelUpQueues = (List<object>)dataDic[eDataKey.Score_AccountLevelUpQueue.ToString()];
        // The items are enqueued in list order, which restores the head-to-tail order that Save
        // took from ToArray.
        for (int i = 0; i < accountLevelUpQueues.Count; i++)
        {
            int res = Convert.ToInt32(accountLevelUpQueues[i]);
            AccountLevelUpQueue.Enqueue(res);
        }

        //신규 비스트 획득
        List<object> newBeastQueues = (List<object>)dataDic[eDataKey.Score_NewBeastQueue.ToString()];
        for (int i = 0; i < newBeastQueues.Count; i++)
        {
            int res = Convert.ToInt32(newBeastQueues[i]);
            NewBeastQueue.Enqueue(res);
        }

        //스테이지 클리어 정보
        BossClearInfos.Clear();
        // Because BossClearInfos was cleared just above, it ends up holding only the saved
        // entries, one BossClear per saved map.
        List<object> bossClearInfos = (List<object>)dataDic[eDataKey.Score_BossClearInfo.ToString()];
        for (int i = 0; i < bossClearInfos.Count; i++)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)bossClearInfos[i];
            int resStage = Convert.ToInt32(data[eBossClear.Stage.ToString()]);
            bool resIsClear = Convert.ToBoolean(data[eBossClear.IsClear.ToString()]);
            BossClear bossClearData = new BossClear(resStage, resIsClear);
            BossClearInfos.Add(bossClearData);
        }
    }

    private static void loadProperty(Dictionary<string, object> dataDic)
    {
        // All of these keys are required; the purchased-package list below is the only optional
        // entry in this group.
        ulong lastSerial = Convert.ToUInt64(dataDic[eDataKey.Property_BeastLastSerial.ToString()]);

        double gold = Convert.ToDouble(dataDic[eDataKey.Property_Gold.ToString()]);
        long candy = Convert.ToInt64(dataDic[eDataKey.Property_Candy.ToString()]);
        long meat = Convert.ToInt64(dataDic[eDataKey.Property_Meat.ToString()]);
        bool isADRemoved = Convert.ToBoolean(dataDic[eDataKey.Property_RemoveAD.ToString()]);

        int progress = Convert.ToInt32(dataDic[eDataKey.Property_Tutorial.ToString()]);

        SerialBeast = lastSerial;

        Gold.Value = gold;
        Candy.Value = candy;
        Meat.Value = meat;

        BuyRemoveAD = isADRemoved;
        Tutorial = progress;

        // 구매한 패키지
        if (dataDic.ContainsKey(eDataKey.Property_PurchasedPackage.ToString()))
        {
            List<object> purchasedPackageIds = (List<object>)dataDic[eDataKey.Property_PurchasedPackage.ToString()];
            for (int i = 0; i < purchasedPackageIds.Count; i++)
            {
                // Convert.ToString turns each stored id into text, whatever type the deserialized
                // value has.
                string id = Convert.ToString(purchasedPackageIds[i]);
                PurchasedPackages.Add(id);
            }
        }
    }

    private static void loadTime(Dictionary<string, object> dataDic)
    {
        DateTime lastSavedTime = Convert.ToDateTime(dataDic[eDataKey.Time_SavedTime.ToString()]);
        LastSavedTime = lastSavedTime;

        DateTime lastBackupedTime = Convert.ToDateTime(dataDic[eDataKey.Time_LastBackupedTime.ToString()]);
        LastBackupedTime = lastBackupedTime;

        Dictionary<string, object> coolTimeList = (Dictionary<string, object>)dataDic[eDataKey.Time_CoolTimeFinishDic.ToString()];

        // The loop walks eCoolTime members, not saved keys, so every member except BattleAssistD
        // must be in the save. BattleAssistD is skipped because Save removes it, and its entry in
        // CoolTimeFinishDic is left unchanged.
        foreach (eCoolTime eCoolTime in Enum.GetValues(typeof(eCoolTime)))
        {
            if (eCoolTime == eCoolTime.BattleAssistD)
                continue;

            DateTime coolTime = Convert.ToDateTime(coolTimeList[eCoolTime.ToString()]);
            CoolTimeFinishDic[eCoolTime] = coolTime;
        }

        // 고기상점 버프 종료일자
        DateTime shopSpeedBuffFinishTime = Convert.ToDateTime(dataDic[eDataKey.Time_ShopSpeedBuffFinishTime.ToString()]);
        ShopSpeedBuffFinishTime = shopSpeedBuffFinishTime;
    }

    private static void loadOption(Dictionary<string, object> dataDic)
    {
        int backupSlot = Convert.ToInt32(dataDic[eDataKey.Option_BackupSlot.ToString()]);
        BackupSlot = backupSlot;
    }

    private static void loadEtc(Dictionary<string, object> dataDic)
    {
        int loadedSaveVersion = Convert.ToInt32(dataDic[eDataKey.SaveFileVersion.ToString()]);
        LoadedSaveVersion = loadedSaveVersion.ToString();
    }

    /// <summary>
    /// Builds a new dictionary with the same keys, holding each IntEnc's Value and leaving the
    /// source untouched. For example, an entry whose IntEnc has Value 3 becomes a plain 3.
    /// </summary>
    private static Dictionary<T, int> toSaveableObject<T>(Dictionary<T, IntEnc> dic)
    {
        Dictionary<T, int> savedDic = new Dictionary<T, int>();
        foreach (KeyValuePair<T, IntEnc> pair in dic)
        {
            savedDic.Add(pair.Key, pair.Value.Value);
        }

        return savedDic;
    }
}
