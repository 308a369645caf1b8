/*
 * Holds the player's entire game state in static fields and provides the operations that change
 * it: spending Gold, Candy and Meat on upgrades, tracking beast discovery and levels, cooldowns,
 * shop buffs and quest rewards. InitializeUserProperty must run first, because it creates an entry
 * for every enum value and table ID and sets the App reference that later methods read.
 * LoadUserProperty then either rebuilds state from the PlayerPrefs save or applies new-player
 * defaults. Loading decrypts the stored text, passes the JSON dictionary to each versioned loader
 * in list order, repairs out-of-range data in verifyData and grants one-time update compensation.
 * IsLoadProcessFinished is raised only after every notice popup is closed. SaveData runs the save
 * side of the same loaders, encrypts the JSON and writes it both to PlayerPrefs and into the cloud
 * envelope.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Encryption;
using MiniJSON;


public static class UserProperty
{
	/// <summary>
	/// Load outcomes. LoadUserProperty only ever selects Player or NewPlayer.
	/// </summary>
	public enum LoadType
	{
		Player,
		Offline,
		NewPlayer,
		NewGuest,
		DiffPlayer,
		DiffGuest,
		FileError,
		LoadedBackup,
	}


	// 스탯 에그, 고기로도 산다.
	public static Dictionary<eLobbyStatus, IntEnc> LobbyFuncLevel = new Dictionary<eLobbyStatus, IntEnc>();
	/// <summary>
	/// Upgrade level per battle item. Gold-priced and Candy-priced items share this map, and
	/// RequestBattleLevelUp picks the currency.
	/// </summary>
	public static Dictionary<eBattleItem, IntEnc> BattleFuncLevel = new Dictionary<eBattleItem, IntEnc>();
	/// <summary>
	/// One entry per eInvent, created in InitializeUserProperty. A Level of 0 means the item has
	/// never been picked.
	/// </summary>
	public static Dictionary<eInvent, UserInventData> InventLevel = new Dictionary<eInvent, UserInventData>();
	/// <summary>
	/// Per-quest progress. The value is used both as the index of the next reward record and as the
	/// count of rewards already claimed.
	/// </summary>
	public static Dictionary<eQuest, IntEnc> QuestLevel = new Dictionary<eQuest, IntEnc>();

	/// <summary>
	/// Pending creations in the lobby. AddBeastStack keeps it between 0 and CreatorMaxStack.
	/// </summary>
	public static IntEnc CreatorStack = new IntEnc();
	public static double OverClockRemainTime = 0;
	public static LongEnc OverClockExecuteCount = new LongEnc();

	/// <summary>
	/// Only beast IDs divisible by 10 get an entry, added in InitializeUserProperty.
	/// </summary>
	public static Dictionary<int, bool> BeastBookRewardPayRecord = new Dictionary<int, bool>();
	public static double BeastGoldPerMinute = 50.0;
	public static bool ActiveAutoUnion = true;
	public static bool ActiveAutoCreate = true;
	public static bool ActiveCreatorUpgrade = false;
	public static List<BeastData> BeastInLobby = new List<BeastData>(); // 로비에 격리. 자동합체 대상
	/// <summary>
	/// Keyed by slot number. Slot entries are saved without grid position, unlike lobby beasts.
	/// </summary>
	public static Dictionary<int, BeastData> BeastSlots = new Dictionary<int, BeastData>(); // 전투 슬롯
	public static Queue<BeastData> BeastEscQueue = new Queue<BeastData>();   // 출격 전 격리대상. 전투 끝나면 로비로 편입
	public static ULongEnc BeastSummonCount = new ULongEnc(); // 소환 횟수
	public static ULongEnc BeastUnionCount = new ULongEnc(); // 합성 횟수
	/// <summary>
	/// Only ever raised, by SetBeastKnownMaxID or SetBeastDiscovery, never lowered.
	/// </summary>
	public static int BeastKnownMaxID = 0; // 발견한 최대 몬스터 ID
	public static Dictionary<int, bool> BeastKnownDic = new Dictionary<int, bool>();	// 새로 획득인지 여부 확인.
	/// <summary>
	/// Origin IDs end in 0 and mutant IDs end in 1. Level changes are written to both entries of a
	/// pair.
	/// </summary>
	public static Dictionary<int, IntEnc> BeastLevel = new Dictionary<int, IntEnc>();	// key 몬스터 ID, value 몬스터 레벨.

	public static IntEnc EquipUnlockInvenSlotCount = new IntEnc();
	public static List<EquipData> EquipList = new List<EquipData>(); // 인벤은 "토템 도감 에서 얻는 보상"이라서 서빙하지 않음.
	public static double EquipLastCookTotalTime = 0;		// 토템 제작시 소모되는 시간
	public static ULongEnc EquipLootCount = new ULongEnc();  // 토템 제작시 장비를 제작하거나 제작창을 닫을 때 마다 카운트.
	public static ULongEnc EquipCookCount = new ULongEnc();  // 토템 제작 창을 열 때마다 카운트
	public static bool IsStartCook = false;

	public static LongEnc CurrentStage = new LongEnc(); // 오프라인 보상의 최대 clear 값과는 다름으로 분리됨.
	public static LongEnc MaxClearStage = new LongEnc(); // 오프라인 보상 계산에 쓰임. max - 1 씩 해야 함.


	public static LongEnc CompositeCount = new LongEnc();
	public static IntEnc UseSupportFireCount = new IntEnc();
	public static double AccountEXP = 0;
	public static double StackedAccountEXP = 0;
	public static IntEnc AccountLevel = new IntEnc();
	public static Queue<int> AccountLevelUpQueue = new Queue<int>();
	public static Queue<int> NewBeastQueue = new Queue<int>();

	public static List<BossClear> BossClearInfos = new List<BossClear>{};
	/// <summary>
	/// Last serial handed out to a beast. New beasts take the pre-incremented value, so the first
	/// one gets serial 1.
	/// </summary>
	public static ulong SerialBeast = 0;

	public static PropertyIODouble Gold = new PropertyIODouble();
	public static PropertyIO Candy = new PropertyIO();
	public static PropertyIO Meat = new PropertyIO();

	public static List<string> PurchasedPackages = new List<string>(); // 구매된 아이템 id 저장
	public static List<string> PurchasedGrowthPackages = new List<string>(); // 구매된 성장 패키지 아이템 id 저장

	/// <summary>
	/// Egg-shop purchase count, starting at 0. It is clamped to MeatEggDic.Count - 1 when used as a
	/// table key, so purchases past the last tier keep the last tier's price and amount.
	/// </summary>
	public static int BuyGoodsCountMeatEgg = 0;
	/// <summary>
	/// Gold-shop purchase count, starting at 1. It is clamped to MeatGoldDic.Count when used as a
	/// table key.
	/// </summary>
	public static int BuyGoodsCountMeatGold = 1;

	/// <summary>
	/// Set false when loading starts. It becomes true in SetUserToNewPlayer, or after
	/// DataModifyByUpdate once every update popup has been dismissed.
	/// </summary>
	public static bool IsLoadProcessFinished { get; set; }
	public static bool BuyRemoveAD = false;
	/// <summary>
	/// -1 for a new player. IsOnTutorial stays true while this is below 2000.
	/// </summary>
	public static int Tutorial = -1;
	public static bool IsClearedTutorialCreatorSelector = false;
	/// <summary>
	/// -1 for a new player. HasEndingBuff is true only when this equals 1.
	/// </summary>
	public static int ClearAllStage = -1; // 복수의 보스 연출을 연달아 해야하므로 이를 줄 수 있는 전용 bool을 가진체 연출을 실행.

	public static Dictionary<int, bool> BossRewardPayRecord = new Dictionary<int, bool>(); // 보상 획득여부 판단.

	public static bool Event_EggMeat_181214 = false;

	/// <summary>
	/// Effective save version: the larger of the stored version and the build's bundle version. For
	/// example, a stored "26" with bundle 1048 gives 1048. A positive result is cached for all
	/// later reads; an empty LoadedSaveVersion counts as the bundle version, and a non-numeric one
	/// makes int.Parse throw.
	/// </summary>
	public static int LoadedSaveVersionInt
	{
		get
		{
			if (cachedSaveVersionInt > 0) { return cachedSaveVersionInt; }

			int intDataBundleVersion = BuildInfo.BundleVersion;
			int intDataVersion = 0;
			if (string.IsNullOrEmpty(LoadedSaveVersion)) { intDataVersion = intDataBundleVersion; }
			else { intDataVersion = int.Parse(LoadedSaveVersion); }

			cachedSaveVersionInt = (intDataVersion > intDataBundleVersion) ? intDataVersion : intDataBundleVersion;
			return cachedSaveVersionInt;
		}
	}

	public static bool IsBossStage
	{
		get
		{
			eStageType type = CurStageType;
			if (type == eStageType.NormalStage) { return false; }

			return true;
		}
	}

	/// <summary>
	/// Every 200 stages form a cycle. Stage 100, and every stage whose remainder mod 200 is 100
	/// (300, 500...), is a sub boss. Multiples of 200 are main bosses. Everything else, such as
	/// 150, is normal. The first test requires at least 100, so small stages can only match the
	/// second or third branch.
	/// </summary>
	public static eStageType CurStageType
	{
		get
		{
			eStageType type = eStageType.NormalStage;
			if (CurrentStage.Value >= 100L
				&& (CurrentStage.Value == 100L || (CurrentStage.Value % 200L == 100L))) { type = eStageType.SubBossStage; }
			else if (CurrentStage.Value % 200L == 0) { type = eStageType.MainBossStage; }
			else { type = eStageType.NormalStage; }

			return type;
		}
	}

	/// <summary>
	/// Walks BossClearInfos and stops at the entry whose Stage equals CurrentStage. It returns null
	/// when the list is empty.
	/// </summary>
	public static BossClear GetCurStageBeforeBossClearInfo
	{
		get
		{
			long curStage = CurrentStage.Value;
			BossClear info = null;
			for (int i = 0; i < BossClearInfos.Count; i++)
			{
				info = BossClearInfos[i];
				if (info.Stage == curStage) { break; }
			}

			return info;
		}
	}

	public static bool IsOnTutorial
	{
		get
		{
			return Tutorial < 2000;
		}
	}

	public static bool HasEndingBuff
	{
		get
		{
			return ClearAllStage == 1;
		}
	}




	public readonly static string SAVE_KEY = "fenneto_WorldBeastWar";
	public readonly static string BACKUP_KEY = "fenneto_WorldBeastWar_Backup";

	/// <summary>
	/// Finish time for each cooldown type. InitializeUserProperty seeds every entry with a fixed
	/// past date, so no cooldown is active at the start.
	/// </summary>
	public static Dictionary<eCoolTime, DateTime> CoolTimeFinishDic = new Dictionary<eCoolTime, DateTime>();

	public static DateTime LastBackupedTime = new DateTime();
	public static DateTime LastSavedTime = new DateTime();
	public static DateTime ShopSpeedBuffFinishTime = new DateTime();
	/// <summary>
	/// -1 is the initial value.
	/// </summary>
	public static float TimeAttackElapsedTime = -1;

	public static int BackupSlot = -1;

	public static int BGM = 10;
	public static int SFX = 10;
	public static int Frame = 1;
	public static bool PreventSleep = false;
	public static bool PushNotice = true;
	public static bool DidRating = false;
	public static bool AllowHaptic = true;		// 밎 기기의 진동 기능에 대한 옵션


	public static string LoadedSaveVersion = string.Empty;
	private static int cachedSaveVersionInt = -1;


	private static App App = null;

	/// <summary>
	/// Only the "Slot" entry is read in this code: its two strings are passed as the key and IV
	/// arguments to the save encryption and decryption calls.
	/// </summary>
	private static Dictionary<string,string[]> addressDic = new Dictionary<string,string[]>
		{
			{ "UTF-8", new string[]{ "KEY_PLACEHOLDER_1", "IV_PLACEHOLDER_1" } },
			{ "Path", new string[]{ "KEY_PLACEHOLDER_2", "IV_PLACEHOLDER_2" } },
			{ "Unknown", new string[]{ "KEY_PLACEHOLDER_3", "IV_PLACEHOLDER_3" } },
			{ "address", new string[]{ "KEY_PLACEHOLDER_4", "IV_PLACEHOLDER_4" } },
			{ "Slot", new string[]{ "KEY_PLACEHOLDER_5", "IV_PLACEHOLDER_5" } },
			{ "215", new string[]{ "KEY_PLACEHOLDER_6", "IV_PLACEHOLDER_6" } },
			{ "Dino", new string[]{ "KEY_PLACEHOLDER_7", "IV_PLACEHOLDER_7" } },
			{ "base", new string[]{ "KEY_PLACEHOLDER_8", "IV_PLACEHOLDER_8" } },
			{ "Type", new string[]{ "KEY_PLACEHOLDER_9", "IV_PLACEHOLDER_9" } },
		};



	// 서버에서 출력 : 디바이스 & 레벨 & 스테이지 & 고기 & 에그 & 날짜
	private static Dictionary<string,string> dataForCloudDic = new Dictionary<string,string>
		{
			{ "Device", string.Empty },
			{ "Level", string.Empty },
			{ "Stage", string.Empty },
			{ "Meat", string.Empty },
			{ "Gold", string.Empty },
			{ "Egg", string.Empty },
			{ "DateTime", string.Empty },
			{ "SaveData", string.Empty },
		};



	/// <summary>
	/// Versioned save components. Both LoadLocalData and SaveData run them in list order over one
	/// shared dictionary, so a new format version is added by appending here.
	/// </summary>
	private static List<ISaveLoadByVersion> saveLoadByVersions = new List<ISaveLoadByVersion>
		{
			new SaveLoad_Ver_0_001(),
			new SaveLoad_Ver_0_002(),
			new SaveLoad_Ver_0_003(),
			new SaveLoad_Ver_0_004(),
			new SaveLoad_Ver_0_005(),
			new SaveLoad_Ver_0_006(),
			new SaveLoad_Ver_0_007(),
			new SaveLoad_Ver_0_008(),
			new SaveLoad_Ver_0_009(),
			new SaveLoad_Ver_0_010(),
		};


	// Key Name enum -- .\Scripts\Playing\System\UserProperty.cs
	private enum eVersion
	{
		UserID_v = 0,	// 0
		DeviceID_v, // 1
		SaveSystemVersion, // 2
		Lobby, // 3
		GroupInfo, // 4
		Research, // 5
		Time, // 6
		Property, // 7
		Send, // 8
		Score, // 9
		Option, // 10
	}


	private enum eResearch
	{
		Firm_Battle = 0,
		Firm_Product,
		Firm_Invention,
		Date_Invention,
		Achivement,
		NewbieStackCount,
	}

	private enum eScore
	{
		ZombieMakeCount = 0,
		CompositeCount,
		CurrentStage,
		Lib_Zom_Set,
		Lib_Zom_Lv,
		Lib_Mon_Kill,
		MonsterKillCount,
		MaxCleardStage,
		HighestBattleReward,
		QuestStates,
	}

	private enum eTime
	{
		CoolTime = 0,
		OverloadRemainTime,
		NewbieTimer,
		AutoCompositeTimer,
		AutoProductNewbieTimer,
		ShowdownClearTime,
		SavedTime,
		LastBackupedTime,
	}

	// Key Name enum -- .\Scripts\Playing\System\UserProperty.cs
	public enum eDataKey
	{
		/// <summary>
		/// Top-level keys of the dictionary handed to the save components. Json.Serialize writes
		/// keys through their string form, so renaming a member changes the key stored in save
		/// files.
		/// </summary>
		Lobby_FuncLevel,
		Lobby_CreatorStack,
		Lobby_OverClockRemainTime,
		Lobby_OverClockExecuteCount,
		Lobby_ActiveAutoUnion,
		Lobby_ActiveAutoCreate,
		Lobby_ActiveCreatorUpgrade,

		Battle_FuncLevel,
		Invent_Level,
		Quest_Level,

		Beast_BookRewardPayRecord,
		Beast_BeastGoldPerMinute,
		Beast_BeastLobby,
		Beast_BeastFirmLevel,
		Beast_BeastFirmKnown,
		Beast_BeastSlots,
		Beast_SummonCount,
		Beast_UnionCount,

		Equip_UnlockInventSlotCount,
		Equip_EquipList,
		Equip_LastCookTotalTime,
		Equip_LootCount,
		Equip_CookCount,
		Equip_IsStartCook,

		Property_BeastLastSerial,
		Property_Gold,
		Property_Candy,
		Property_Meat,
		Property_PurchasedPackage,
		Property_PurchasedGrowthPackage,

		Property_BuyGoodsCountMeatEgg,
		Property_BuyGoodsCountMeatGold,

		Property_RemoveAD,

		Property_Tutorial,
		Property_IsClearedTutorialCreatorSelector,
		Property_ClearAllStage,

		Property_BossRewardPayRecord,

		Event_EggMeat_181214,

		Score_CompositeCount,
		Score_CurrentStage,
		Score_MaxClearStage,

		Score_UseSupportFireCount,
		Score_AccountEXP,
		Score_StackedAccountEXP,
		Score_AccountLevel,
		Score_AccountLevelUpQueue,
		Score_NewBeastQueue,
		Score_BossClearInfo,

		Time_SavedTime,
		Time_LastBackupedTime,
		Time_ShopSpeedBuffFinishTime,
		Time_CoolTimeFinishDic,
		Time_TimeAttackElapsedTime,

		Option_BGM,
		Option_SFX,
		Option_EnergySave,
		Option_PreventSleep,
		Option_DidRating,
		Option_PushNotice,
		Option_BackupSlot,

		UserID,
		UserDevice,
		SaveFileVersion,
	}

	// Key Name enum -- .\Scripts\Unit\UserData\BeastData.cs
	public enum eBeast
	{
		/// <summary>
		/// Field keys for one beast entry built by GetBeastInLobbyData and GetBeastSlotData.
		/// </summary>
		Serial,
		ID,
		IsLock,
		Stamina,
		LobbyGridX,
		LobbyGridY,
	}



	// Key Name enum -- .\Scripts\Unit\UserData\UserInventData.cs
	public enum eInventData
	{
		Type,
		Level,
		LastLevelUpTime,
	}


	// Key Name enum -- .\Scripts\Unit\UserData\EquipData.cs
	public enum eEquip
	{
		ID,
		Level,
		Place,
	}

	// Key Name enum -- .\Scripts\Data\BossClear.cs
	public enum eBossClear
	{
		Stage,
		IsClear,
	}



	/// <summary>
	/// When false, SaveData returns without writing anything. It is toggled by SetEnableSave and
	/// SetDisableSave, and re-enabled by OnCancelCloudDownload.
	/// </summary>
	private static bool enableSave = true;
	private static List<string> queuingUpdateMessages = new List<string>();

	



	/// <summary>
	/// Per language, maps a reward type ("Meat/Egg", "Egg", "Meat") to a title and a body.
	/// showUpdateGuideWindow indexes it with exactly these three keys and falls back to EN for
	/// languages not listed.
	/// </summary>
	private static Dictionary<eLang, Dictionary<string, string[]>> updateGuideString 
	= new Dictionary<eLang,Dictionary<string, string[]>>
	{
		{ eLang.KR, 
			new Dictionary<string, string[]>()
			{
				{ "Meat/Egg", new string[]{ "업데이트 관련 안내", "게임 기능의 업데이트로\n가격/보상이 변경되었습니다.\n관련 기록에 따라 <color=#FABCBCFF>고기 / 에그</color>가 지급됩니다.\n감사합니다." } },
				{ "Egg", new string[]{ "업데이트 관련 안내", "게임 기능의 업데이트로\n가격/보상이 변경되었습니다.\n관련 기록에 따라 <color=#FABCBCFF>에그</color>가 지급됩니다.\n감사합니다."} },
				{ "Meat", new string[]{ "업데이트 관련 안내", "게임 기능의 업데이트로\n가격/보상이 변경되었습니다.\n관련 기록에 따라 <color=#FABCBCFF>고기</color>가 지급됩니다.\n감사합니다." } },
			}
		},

		{ eLang.EN,
			new Dictionary<string, string[]>()
			{
				{ "Meat/Egg", new string[]{ "Notice", "Some values(prices, rewards)\nhave been updated.\nAdded missing <color=#FABCBCFF>Meat / Egg</color> to users.\nThank you." } },
				{ "Egg", new string[]{ "Notice", "Some values(prices, rewards)\nhave been updated.\nAdded missing <color=#FABCBCFF>Egg</color> to users.\nThank you." } },
				{ "Meat", new string[]{ "Notice", "Some values(prices, rewards)\nhave been updated.\nAdded missing <color=#FABCBCFF>Meat</color> to users.\nThank you." } },
			}
		},

		{ eLang.JP,
			new Dictionary<string, string[]>()
			{
				{ "Meat/Egg", new string[]{ "案内", "ゲーム機能のアップデートで\n価格/補償が変更されました。\n影響を受けた方<color=#FABCBCFF>肉 / エッグ</color>が支給されます。\nありがとうございます。" } },
				{ "Egg", new string[]{ "案内", "ゲーム機能のアップデートで\n価格/補償が変更されました。\n影響を受けた方<color=#FABCBCFF>エッグ</color>が支給されます。\nありがとうございます。" } },
				{ "Meat", new string[]{ "案内", "ゲーム機能のアップデートで\n価格/補償が変更されました。\n影響を受けた方<color=#FABCBCFF>肉</color>が支給されます。\nありがとうございます。" } },
			}
		},

		{ eLang.ZhHant,
			new Dictionary<string, string[]>()
			{
				{ "Meat/Egg", new string[]{ "信息", "價格，補償已經被遊戲功能的改變所修改。\n<color=#FABCBCFF>肉，蛋</color>是根據記錄支付的。\n謝謝。" } },
				{ "Egg", new string[]{ "信息", "價格，補償已經被遊戲功能的改變所修改。\n<color=#FABCBCFF>蛋</color>是根據記錄支付的。\n謝謝。" } },
				{ "Meat", new string[]{ "信息", "價格，補償已經被遊戲功能的改變所修改。\n<color=#FABCBCFF>肉</color>是根據記錄支付的。\n謝謝。" } },
			}
		},

		{ eLang.ZhHans,
			new Dictionary<string, string[]>()
			{
				{ "Meat/Egg", new string[]{ "信息", "由于游戏功能的变化，价格/奖励已得到修复。\n<color=#FABCBCFF>肉/蛋</color>是根据记录支付的。\n谢谢。" } },
				{ "Egg", new string[]{ "信息", "由于游戏功能的变化，价格/奖励已得到修复。\n<color=#FABCBCFF>蛋</color>是根据记录支付的。\n谢谢。" } },
				{ "Meat", new string[]{ "信息", "由于游戏功能的变化，价格/奖励已得到修复。\n<color=#FABCBCFF>肉</color>是根据记录支付的。\n谢谢。" } },
			}
		},
	};

	/// <summary>
	/// Number of update and event popups still open. Each popup adds one when shown, and its OK or
	/// back action subtracts one through the onOkay callback.
	/// </summary>
	private static int queueUpdataPopupCount = 0;


	/// <summary>
	/// Must run once before any load. A second call would throw on the duplicate Add calls. Every
	/// beast ID and every enum value gets a zeroed entry, so later dictionary lookups by key do not
	/// fail.
	/// </summary>
	public static void InitializeUserProperty()
	{
		App = App.Instance;

		foreach ( int beastId in GameHost.GameDB.BeastKeyIDList)
		{
			BeastLevel.Add(beastId, new IntEnc());
			BeastKnownDic.Add(beastId, false);

			// Book reward records exist only for IDs divisible by 10. For example, 30 gets one and
			// 31 does not.
			if ( (beastId % 10) == 0) { BeastBookRewardPayRecord.Add( beastId, false ); }
		}

		foreach ( eLobbyStatus type in Enum.GetValues(typeof( eLobbyStatus )) )
		{ LobbyFuncLevel.Add( type, new IntEnc() ); }

		foreach ( eBattleItem type in Enum.GetValues(typeof( eBattleItem )) )
		{ BattleFuncLevel.Add( type, new IntEnc() ); }

		foreach ( eInvent type in Enum.GetValues(typeof( eInvent )) )
		{ InventLevel.Add( type, new UserInventData( type ) ); }

		foreach ( eQuest type in Enum.GetValues(typeof( eQuest )) )
		{ QuestLevel.Add( type, new IntEnc() ); }

		DateTime minTime = new DateTime( 2018, 6, 25 ); // 쿨 타임 종료시간 min 값. ( 게임이 시작되는 순간, 쿨 타임이 없는 것과 같게 하기 위함. )

		foreach ( eCoolTime type in Enum.GetValues(typeof( eCoolTime )))
		{ CoolTimeFinishDic.Add(type, minTime);	}

		BossClearInfos = BossClear.CreateBossClearContainer();

		foreach (int bossStage in GameHost.GameDB.BossKeyIDList)
		{
			BossRewardPayRecord.Add(bossStage, false);
		}
	}

	/// <summary>
	/// Rescans all discovered IDs and raises BeastKnownMaxID to the largest one. Because it never
	/// lowers the value, it can be run after loading to make up for any missed updates.
	/// </summary>
	public static void SetBeastKnownMaxID() // KnownDic의 값 중 가장 큰 값을 찾아서 세팅해 둠. "몬스터 ID가 겹쳐도 얻은 몬스터가 단 하나면 MaxID 갱신이 안 되는 오류"가 있었는데, 이를 예방하기 위함임.
	{
		foreach ( KeyValuePair<int, bool> pair in BeastKnownDic )
		{
			if ( pair.Value
				&& pair.Key > BeastKnownMaxID ) { BeastKnownMaxID = pair.Key; }
		}
	}

	/// <summary>
	/// Sums levels of origin beasts only, skipping IDs ending in 1 and non-positive levels. The
	/// long sum is clamped to Int32.MaxValue before conversion so the cast cannot overflow.
	/// </summary>
	public static int GetSumBeastLevel()
	{
		long sumLevel = 0;
		
		foreach ( KeyValuePair<int, IntEnc> pair in BeastLevel )
		{
			if ( pair.Key % 10 == 1 ) { continue; } // 변이종

			if ( pair.Value.Value > 0 ) { sumLevel += pair.Value.Value; }
		}

		sumLevel = sumLevel <= Int32.MaxValue ? sumLevel : Int32.MaxValue;

		return Convert.ToInt32( sumLevel );
	}

	/// <summary>
	/// On first discovery, an unlevelled beast's origin/mutant pair both start at level 1. For
	/// example, ID 37 sets levels for 30 and 31. Both keys must exist in BeastLevel. isNew is true
	/// only on the first call for an ID.
	/// </summary>
	public static void SetBeastDiscovery(int id, out bool isNew) // 원본 몬스터, 변이 몬스터를 서버에서 동일하게 가지고 갈 것임.
	{
		isNew = false;

		if ( !BeastKnownDic[id] )
		{
			if ( BeastLevel[id].Value == 0)
			{
				int originID = (id / 10) * 10;
				int mutantID = (originID) + 1;

				BeastLevel[originID].Value = 1;
				BeastLevel[mutantID].Value = 1;
			}

			BeastKnownDic[id] = true;

			BeastKnownMaxID = id <= BeastKnownMaxID ? BeastKnownMaxID : id;

			isNew = true;
		}
	}

	/// <summary>
	/// Counts discovered IDs that end in 1.
	/// </summary>
	public static int GetQuestKnownMutantCount()
	{
		return BeastKnownDic.Count( pair =>
		{
		if ( ! pair.Value ) { return false; }

		if ( pair.Key % 10 == 1 ) { return true; }   // 변이종이라면

		return false;
		} );
	}

	/// <summary>
	/// Levels are tracked on the origin ID (the ID with its last digit set to 0) and copied to the
	/// mutant (origin + 1), so levelling 31 raises 30 and 31 together. Nothing happens at
	/// BeastMaxLevel or when there is not enough Gold.
	/// </summary>
	public static void RequestBeastLevelUp(int id, out bool isSuccess)
	{
		isSuccess = false;

		int originID = (id / 10) * 10;

		if ( BeastLevel[originID].Value >= GameHost.GameDB.BeastMaxLevel) { return; }

		int mutantID = (originID) + 1;
		double cost = GameHost.GameDB.GetBeastLevelUpCost(originID);

		if ( Gold.Value >= cost )
		{
			BeastLevel[originID].Value += 1;
			BeastLevel[mutantID] = BeastLevel[originID];

			// UnityEngine.Random.Range with int arguments excludes the maximum, so this passes 4
			// or 5.
			GameHost.TryLootEquipItem(UnityEngine.Random.Range(4, 6));


			Gold.Value -= cost;

			isSuccess = true;
		}
	}

	/// <summary>
	/// Spends Candy with no success flag. ReloadStatusValues runs after the level change so derived
	/// stats use the new level.
	/// </summary>
	public static void RequestCreateLevelUp(eLobbyStatus type)
	{
		long cost = GameHost.GameDB.GetLobbyStatusLevelUpCost( type );

		if ( Candy.Value >= cost)
		{
			LobbyFuncLevel[ type ].Value += 1;
			Candy.Value -= cost;
			GameHost.GameDB.ReloadStatusValues();

			GameHost.LobbyRuler.LevelCreate.RequestSayLevelUp( type );

			GameHost.TryLootEquipItem(4);
		}
	}

	/// <summary>
	/// Gold-priced items compare the double cost directly. Candy-priced items round the cost to int
	/// first. Item types not listed in either group are ignored.
	/// </summary>
	public static void RequestBattleLevelUp(eBattleItem type)
	{
		double cost = GameHost.GameDB.GetBattleItemLevelUpCost( type );

		switch ( type )
		{
			case eBattleItem.GoldPower:
			case eBattleItem.GoldCriChance:
			case eBattleItem.GoldCriRatio:
			case eBattleItem.GoldLootRatio:
			case eBattleItem.GoldSupportPowerA:
			case eBattleItem.GoldSupportPowerB:
			case eBattleItem.GoldSupportPowerC:
			if (Gold.Value >= cost)
				{
					BattleFuncLevel[type].Value += 1;
					GameHost.GameDB.ReloadStatusValues();
					Gold.Value -= cost;

					GameHost.TryLootEquipItem(4);
				}
				break;

			case eBattleItem.CandyRecoveryBattle:
			case eBattleItem.CandyRecoveryLobby:
			case eBattleItem.CandyPower:
			case eBattleItem.CandyCriChance:
			case eBattleItem.CandyCriRatio:
			case eBattleItem.CandyLootRatio:
				int candyCost = Convert.ToInt32( cost );
				if ( Candy.Value >= candyCost)
				{
					BattleFuncLevel[ type ].Value += 1;
					GameHost.GameDB.ReloadStatusValues();
					Candy.Value -= candyCost;

					GameHost.TryLootEquipItem(4);
				}
				break;
		}
	}
	
	/// <summary>
	/// Types already at their table maximum, which the random pick must skip.
	/// </summary>
	public static List<eInvent> GetInventExceptPickList()
	{
		List<eInvent> exceptList = new List<eInvent>();

		foreach ( eInvent type in Enum.GetValues(typeof(eInvent)) )
		{
			if (GameHost.GameDB.IsInventMaxLevel(type)) { exceptList.Add(type); }
		}

		return exceptList;
	}

	/// <summary>
	/// Fails without spending when Candy is short, or when SelectRandomInventItem returns no item
	/// (for example, when every type is excluded). isFirstPick is true when this pick takes the
	/// level from 0 to 1.
	/// </summary>
	public static void RequestInventPickUp(out bool isSuccess, out eInvent? pickedItem, out bool isFirstPick)
	{
		isFirstPick = false;

		int cost = GameHost.GameDB.InventPickCost;

		if ( Candy.Value < cost)   { isSuccess = false; pickedItem = null; return; }

		List<eInvent> exceptList = GetInventExceptPickList();

		pickedItem = GameHost.LobbyRuler.LevelInvent.SelectRandomInventItem(exceptList);

		if (pickedItem.HasValue)
		{
			isSuccess = true;
			eInvent type = pickedItem.Value;
			InventLevel[type].Level += 1;
			InventLevel[type].Type = type;
			InventLevel[type].LastLevelUpTime = App.Instance.CurrentTime;

			isFirstPick = (InventLevel[pickedItem.Value].Level == 1);

			Candy.Value -= cost;
			GameHost.GameDB.ReloadStatusValues();
		}
		else { isSuccess = false; }
	}

	/// <summary>
	/// Only items picked at least once, ordered oldest level-up first by LastLevelUpTime.
	/// </summary>
	public static List<eInvent> GetInventListTimeOrder()
	{
		List<eInvent> resultList = new List<eInvent>();

		foreach (eInvent type in Enum.GetValues(typeof(eInvent)))
		{
			if ( InventLevel[type].Level > 0) { resultList.Add(type); }
		}

		resultList.Sort
			(
				delegate(eInvent i1, eInvent i2)
				{ return (InventLevel[i1].LastLevelUpTime.CompareTo(InventLevel[i2].LastLevelUpTime) ); }
			);

		return resultList;
	}
	
	public static void RequestEquipInvenSlotUnlock(out bool isSuccess)
	{
		isSuccess = false;

		int cost = GameHost.GameDB.EquipInventoryUnlockCost;

		if ( Candy.Value >= cost )
		{
			isSuccess = true;
			Candy.Value -= cost;
			EquipUnlockInvenSlotCount.Value++;
		}
	}

	/// <summary>
	/// QuestLevel selects the reward record, and the level only advances when that record's reward
	/// is positive. Quests listed in MeatRewardQuest pay Meat; all others pay Candy.
	/// </summary>
	public static void RequestGetQuestReward(eQuest q)
	{
		int qLevel = QuestLevel[q].Value;
		QuestValueDB record = GameHost.GameDB.QuestDic[q].Value[ qLevel ];
		int rewardAmount = record.Reward;

		if (rewardAmount <= 0) { return; }

		List<eQuest> meatRewardQuests = GameHost.GameDB.MeatRewardQuest;

		if ( meatRewardQuests.Contains(q) ) { Meat.Value += rewardAmount; }
		else { Candy.Value += rewardAmount; }

		QuestLevel[q].Value += 1;
	}

	/// <summary>
	/// Finish time is now plus the table duration, except for support-fire cooldowns, which use
	/// their own duration, and EquipCook, which uses CookTime and records its length. Battle
	/// hard/overload also turn off the game speed buff. By default it saves and stamps
	/// LastSavedTime.
	/// </summary>
	public static void SetStartCoolTime(eCoolTime type, bool requestSave = true)
	{
		GameData gameDB = GameHost.GameDB;
		TimeSpan coolTime = gameDB.CoolTimeDic[type];

		switch (type)
		{
			case eCoolTime.BattleHard:
			case eCoolTime.BattleOverload:
				GameHost.GameDB.SetGameSpeedBuff(false);
				break;

			case eCoolTime.BattleAssistA:
			case eCoolTime.BattleAssistB:
			case eCoolTime.BattleAssistC:
				coolTime = gameDB.GetBattleSupportFireCoolTime(type);
				break;

			case eCoolTime.EquipCook:
				coolTime = GameHost.GameDB.CookTime;
				EquipLastCookTotalTime = coolTime.TotalSeconds;
				IsStartCook = true;
				break;
		}

		CoolTimeFinishDic[type] = App.CurrentTime + coolTime;

		if ( requestSave) { SaveData(true); }
	}

	public static bool IsUnderCoolTime(eCoolTime type)
	{
		TimeSpan remainTime = GetRemainCoolTime(type);

		return remainTime > TimeSpan.Zero ? true:false;
	}

	/// <summary>
	/// If the remaining time is longer than one full cooldown (for example, after the device clock
	/// was set back), the finish time is reset to now plus one cooldown. The returned time is
	/// negative once the cooldown has passed.
	/// </summary>
	public static TimeSpan GetRemainCoolTime(eCoolTime type)
	{
		DateTime now = App.Instance.CurrentTime;
		TimeSpan remainTime = CoolTimeFinishDic[type] - now;
		GameData gameDB = GameHost.GameDB;
		TimeSpan coolTimeSpan = gameDB.CoolTimeDic[type];

		if (remainTime.TotalSeconds > coolTimeSpan.TotalSeconds)
		{
			CoolTimeFinishDic[type] = App.CurrentTime + coolTimeSpan;
			remainTime = CoolTimeFinishDic[type] - now;
		}

		return remainTime;
	}

	/// <summary>
	/// Progress from 0 to 1. With a 60-second cooldown and 15 seconds left, it gives 0.75. The
	/// result is not clamped, so it goes above 1 after expiry.
	/// </summary>
	public static float GetRemainCoolTimeRate(eCoolTime type)
	{
		TimeSpan span = GameHost.GameDB.CoolTimeDic[type];
		TimeSpan remainTime = GetRemainCoolTime(type);

		float result = 1.0f - (float)(remainTime.TotalSeconds / span.TotalSeconds);

		return result;
	}

	public static bool IsRemainShopSpeedBuff()
	{
		return GetRemainShopSpeedBuffTime() > TimeSpan.Zero;
	}

	public static bool IsMaxShopSpeedBuff()
	{
		// Buff counts as maxed once 30 or more days remain.
		return GetRemainShopSpeedBuffTime() >= TimeSpan.FromDays(30);
	}

	public static TimeSpan GetRemainShopSpeedBuffTime()
	{
		DateTime finishTime = ShopSpeedBuffFinishTime;
		DateTime now = App.Instance.CurrentTime;

		return (finishTime - now);
	}

	/// <summary>
	/// itemID is not used for pricing, which comes from the MeatEggDic tier selected by the
	/// purchase count.
	/// </summary>
	public static void RequestShopBuyMeatEgg(string itemID, out bool isSuccess)
	{
		isSuccess = false;

		Dictionary<int, MeatEggDB> dic = GameHost.GameDB.MeatEggDic;

		int count = BuyGoodsCountMeatEgg;
		count = Mathf.Min(dic.Count - 1, count);
		int cost = dic[count].Cost;

		if ( Candy.Value >= cost )
		{
			isSuccess = true;
			
			long amount = dic[count].MeatAmount;
			BuyGoodsCountMeatEgg++;

			Meat.Value += amount;
			Candy.Value -= cost;

			App.Instance.Analytics.SendGameCreditUsedEvent(eAnalyticsEventType.Shop_Meat_3000, cost);
		}
	}

	/// <summary>
	/// The price comes from GetShopMeatGoldCost, and the Meat amount comes from the MeatGoldDic
	/// tier selected by the purchase count.
	/// </summary>
	public static void RequestShopBuyMeatGold(string itemID, out bool isSuccess)
	{
		isSuccess = false;

		double cost = GameHost.GameDB.GetShopMeatGoldCost();

		if ( Gold.Value >= cost )
		{
			isSuccess = true;

			int count = BuyGoodsCountMeatGold;
			count = Mathf.Min(GameHost.GameDB.MeatGoldDic.Count, count);
			int amount = GameHost.GameDB.MeatGoldDic[count].MeatAmount;

			Meat.Value += amount;
			Gold.Value -= cost;

			BuyGoodsCountMeatGold++;
		}
	}

	/// <summary>
	/// An active buff is extended from its current finish time; an expired one restarts from now.
	/// For example, 2 days left plus a 7-day item gives 9 days. The analytics event is chosen by
	/// itemID, and any ID other than "speedbuff.candy1" is reported as the 7-day item.
	/// </summary>
	public static void RequestShopBuySpeedBuff(string itemID, out bool isSuccess)
	{
		isSuccess = false;

		ShopDB record = GameHost.GameDB.ShopDic[itemID];
		int cost = record.Price;

		if ( Candy.Value >= cost )
		{
			isSuccess = true;

			if ( IsRemainShopSpeedBuff() ) { ShopSpeedBuffFinishTime += TimeSpan.FromDays(record.Time); }
			else
			{
				ShopSpeedBuffFinishTime = App.Instance.CurrentTime;
				ShopSpeedBuffFinishTime += TimeSpan.FromDays(record.Time);
				GameHost.GameDB.SetGameSpeedBuff(false);
			}

			Candy.Value -= cost;

			if ( itemID == "speedbuff.candy1" ) { App.Instance.Analytics.SendGameCreditUsedEvent(eAnalyticsEventType.Shop_BattleSpeed_1, cost); }
			else { App.Instance.Analytics.SendGameCreditUsedEvent(eAnalyticsEventType.Shop_BattleSpeed_7, cost); }
		}
	}

	public static void AddBeastStackForSleepTime()
	{
		TimeSpan span = App.Instance.LeaveTime;
		AddBeastStackForTime(span);
	}

	/// <summary>
	/// Convert.ToInt32 rounds to the nearest integer, with halves going to the even value. With
	/// CreatorTime 60, 125 s gives 2 and 150 s (2.5) also gives 2.
	/// </summary>
	public static void AddBeastStackForTime(TimeSpan duration)
	{
		int addCount = Convert.ToInt32(duration.TotalSeconds / GameHost.GameDB.CreatorTime);
		AddBeastStack(addCount);
	}

	// 로비에서 소환대기하는 횟수를 증감시킨다. 0-Max 제한
	public static void AddBeastStack(int count = 1)
	{
		CreatorStack.Value += count;

		int result = CreatorStack.Value;
		result = Mathf.Max(0, result);
		result = Mathf.Min(GameHost.GameDB.CreatorMaxStack, result);

		CreatorStack.Value = result;
	}



	/// <summary>
	/// Only the presence of SAVE_KEY in PlayerPrefs decides between restoring the local save and
	/// creating a new player.
	/// </summary>
	public static void LoadUserProperty()
	{
		IsLoadProcessFinished = false;
		var loadType = LoadType.FileError;

		if ( PlayerPrefs.HasKey(SAVE_KEY) ) { loadType = LoadType.Player; }
		else { loadType = LoadType.NewPlayer; }

		switch ( loadType )
		{
			case LoadType.Player:
				LoadLocalData();
				break;

			case LoadType.NewPlayer:
				SetUserToNewPlayer();
				break;
		}

	}

	/// <summary>
	/// Defaults for a new account. The first beast in BeastKeyIDList is marked as discovered, which
	/// also gives its origin/mutant pair level 1. The load is then flagged as finished at once.
	/// </summary>
	public static void SetUserToNewPlayer()
	{
		Tutorial = -1;
		CurrentStage.Value = 1;
		MaxClearStage.Value = 1;
		CreatorStack.Value = 3;
		EquipUnlockInvenSlotCount.Value = 5;
		AccountLevel.Value = 1;
		Candy.Value = 0;
		Gold.Value = 50;
		Meat.Value = 5;
		ClearAllStage = -1;

		int firstBeastID = GameHost.GameDB.BeastKeyIDList[0];
		bool dumb;
		SetBeastDiscovery( firstBeastID, out dumb );

		LastSavedTime = App.CurrentTime;
		IsLoadProcessFinished = true;
	}

	/// <summary>
	/// Each reward method that opens a popup raises queueUpdataPopupCount, and each dismissal runs
	/// onOkay to lower it. The finished flag is set by the last dismissal, or right away when no
	/// popup opened. LoadedSaveVersion must hold a number, or int.Parse throws. Saving without a
	/// timestamp keeps the granted rewards while leaving LastSavedTime unchanged.
	/// </summary>
	public static void DataModifyByUpdate()
	{
		Action onOkay = () =>
		{
			queueUpdataPopupCount--;

			if (queueUpdataPopupCount == 0) { IsLoadProcessFinished = true; }
		};

		int version = int.Parse(LoadedSaveVersion);

		UpdateReward26(onOkay, version);
		UpdateReward31(onOkay, version);
		UpdateReward1012(onOkay, version);
		UpdateReward1014(onOkay, version);
		UpdateReward1034(onOkay, version);
		UpdateReward1044(onOkay, version);
		EventReward181214(onOkay, false);
		UpdateReward1047(onOkay, version);
		UpdateReward1048(onOkay, version);

		if (queueUpdataPopupCount == 0) { IsLoadProcessFinished = true; }

		SaveData(false);
	}

	public static bool IsSkillUseLevel(int beastID)
	{
		IntEnc beastLevel = BeastLevel[beastID];

		if (beastLevel.Value >= GameHost.GameDB.BeastSkillUseLevel) { return true; }

		return false;
	}


	/// <summary>
	/// Silently does nothing when no save string is stored. The verifyData and SetBeastKnownMaxID
	/// steps must come after every component has loaded and before the update rewards that read the
	/// loaded levels.
	/// </summary>
	public static void LoadLocalData()
	{ // 주의 : 최초 실행의 다른유저 데이터 로드에선 이것이 아닌, LoadCloudData가 수행됨. 혼선 x
		string source = PlayerPrefs.GetString(SAVE_KEY, string.Empty);

		if ( string.IsNullOrEmpty(source) ) { return; }

		string resultStr = getDecryptData(source);
		var usedjson = Json.Deserialize( resultStr );
		var readDic = (Dictionary<string, object>)usedjson;

		for (int i = 0; i < saveLoadByVersions.Count; i++)
		{
			var componant = saveLoadByVersions[i];
			componant.Load(readDic);
		}

		verifyData();
		SetBeastKnownMaxID();

		DataModifyByUpdate();
	}

	/// <summary>
	/// Only checks and stores the envelope. Any missing key, any non-string field, or a SaveData
	/// value that does not decrypt to JSON-shaped text makes it return false. The game state is not
	/// changed here; SaveCloudDataToLocal writes the stored payload later.
	/// </summary>
	public static bool LoadCloudData(string cloudData)
	{	// 주의 : 최초 실행의 같은유저 데이터 로드에선 이것이 아닌, LoadLocalData가 수행됨. 혼선 x
		try
		{
			var usedjson = Json.Deserialize( cloudData );
			var readDic = usedjson as Dictionary<string, object>;

			dataForCloudDic["Device"] = (string)readDic["Device"];
			dataForCloudDic["Level"] = (string)readDic["Level"];
			dataForCloudDic["Stage"] = (string)readDic["Stage"];
			dataForCloudDic["Meat"] = (string)readDic["Meat"];
			dataForCloudDic["Gold"] = (string)readDic["Gold"];
			dataForCloudDic["Egg"] = (string)readDic["Egg"];
			dataForCloudDic["DateTime"] = (string)readDic["DateTime"];
			dataForCloudDic["SaveData"] = (string)readDic["SaveData"];

			string resultStr = getDecryptData(dataForCloudDic["SaveData"]);
			if ( resultStr == null ) { throw new Exception(); }
		}	catch
			{ return false; }

		return true;
	}

	/// <summary>
	/// Levels missing from their cost or value table are replaced by that table's highest key.
	/// Equipment with an unknown ID is removed and its place is remembered, levels above
	/// EquipItemMaxLevel are capped, duplicate places are dropped, and each remembered place that
	/// is now empty gets a new random level-1 item.
	/// </summary>
	private static void verifyData() // 데이터 무결성 검사.
	{
		GameData db = GameHost.GameDB;

		List<eLobbyStatus> statusList = new List<eLobbyStatus>( LobbyFuncLevel.Keys );
		for ( int i = 0; i < statusList.Count; i++ )
		{
			var type = statusList[i];

			int level = LobbyFuncLevel[ type ].Value;
			int maxLevel = 0;
			bool wasWrongData = false;

			switch ( type )
			{
				case eLobbyStatus.Space:
					if ( !db.LobbySpaceDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<LobbySpaceDB>( db.LobbySpaceDic );
					}
					break;
					
				case eLobbyStatus.CreatorTime:
				case eLobbyStatus.CreatorMaxCount:
					if ( !db.CreatorDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<CreatorTableDB>( db.CreatorDic );
					}
					break;

				case eLobbyStatus.AutoCreate:
				case eLobbyStatus.AutoUnion:
					if ( !db.CreatorAutoDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<CreatorAutoDB>( db.CreatorAutoDic );
					}
					break;

				case eLobbyStatus.UnionUpgradeChance:
					if ( !db.UpgradeChanceDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<UpgradeChanceDB>( db.UpgradeChanceDic );
					}
					break;

				case eLobbyStatus.CreatorUpgrade:
					if ( !db.CreatorUpgradeDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<CreatorUpgradeDB>( db.CreatorUpgradeDic );
					}
					break;
			}

			if ( wasWrongData ) { LobbyFuncLevel[ type ].Value = maxLevel; }
		}

		List<eBattleItem> battleItemList = new List<eBattleItem>( BattleFuncLevel.Keys );
		for ( int i = 0; i < battleItemList.Count; i++ )
		{
			var type = battleItemList[ i ];

			int level = BattleFuncLevel[ type ].Value;
			int maxLevel = 0;
			bool wasWrongData = false;

			switch ( type )
			{
				case eBattleItem.GoldPower:
				case eBattleItem.GoldCriRatio:
				case eBattleItem.GoldLootRatio:
				case eBattleItem.GoldSupportPowerA:
				case eBattleItem.GoldSupportPowerB:
				case eBattleItem.GoldSupportPowerC:
					if ( !db.BattleFactorDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<BattleFactorDB>( db.BattleFactorDic );
					}
					break;

				case eBattleItem.GoldCriChance:
					if ( !db.CriChanceGoldDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<CriChanceDB>( db.CriChanceGoldDic );
					}
					break;

				case eBattleItem.CandyRecoveryBattle:
				case eBattleItem.CandyRecoveryLobby:
				case eBattleItem.CandyPower:
				case eBattleItem.CandyCriRatio:
				case eBattleItem.CandyLootRatio:
					if ( !db.BattleFactorGemDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<BattleFactorDB>( db.BattleFactorGemDic );
					}
					break;

				case eBattleItem.CandyCriChance:
					if ( !db.CriChanceGemDic.ContainsKey( level ) )
					{
						wasWrongData = true;
						maxLevel = findMaxKey<CriChanceDB>( db.CriChanceGemDic );
					}
					break;
			}

			if ( wasWrongData ) { BattleFuncLevel[ type ].Value = maxLevel; }
		}

		List<int> replaceEquipSlot = new List<int>();

		EquipList.RemoveAll( i =>
							 {
								 if ( !db.EquipItemDic.ContainsKey( i.ID ) )
								 {
									 replaceEquipSlot.Add( i.Place );
									 return true;
								 }
            	
								 return false;
							 } );

		for ( int i = 0; i < EquipList.Count; i++ )
		{
			var equipData = EquipList[ i ];

			if ( equipData.Level > GameHost.GameDB.EquipItemMaxLevel )
			{
				equipData.Level = GameHost.GameDB.EquipItemMaxLevel;
			}
		}

		List<int> equipPlaceList = new List<int>();

		for ( int i = 0; i < EquipList.Count; i++ )
		{
			var data = EquipList[ i ];
				
			if ( !equipPlaceList.Contains( data.Place ) ) { equipPlaceList.Add( data.Place ); }
			else
			{ //해킹 록룰 등으로 장착 장치 데이터에 문제가 생긴 경우, 가장 먼저 잠착된 하나를 제외한 장치 데이터를 무조건 삭제함.
				EquipList.Remove( EquipList[ i ] );
			}
		}

		if ( replaceEquipSlot.Count > 0 )
		{
			for ( int i = 0; i < replaceEquipSlot.Count; i++ )
			{ //데이터 보정을 위해 ID가 삭제된 장비 장착데이터를 대체할 장비장착 데이터를 넣어줌.
				int slot = replaceEquipSlot[ i ];
				bool exist = EquipList.FindAll( item => item.Place == slot ).Count > 0;

				if ( exist ) { continue; }

				int rID = UIEquipCooker.GetAllRandomEquipItemIgnoreStage( 3 );
				EquipData data = new EquipData( rID, 1, replaceEquipSlot[ i ] );

				EquipList.Add( data );
				// The replacement item is counted as a loot, like a normal equipment drop.
				EquipLootCount.Value += 1u;
			}
		}
	}

	/// <summary>
	/// Returns -1 for an empty dictionary.
	/// </summary>
	private static int findMaxKey<T>(Dictionary<int, T> dic)
	{
		int maxKey = -1;
		foreach (int key in dic.Keys)
		{
			if (key > maxKey) { maxKey = key; }
		}

		return maxKey;
	}

	/// <summary>
	/// First tries AES decryption. If that fails, or the output does not both start with '{' or '['
	/// and end with '}' or ']', the input itself is accepted when it has that shape, so unencrypted
	/// JSON also loads. Returns null otherwise. An empty input throws on the index check.
	/// </summary>
	private static string getDecryptData(string encStr)
	{
		string resultStr = string.Empty;
		
		try { resultStr = Encrypt.DecryptAESPKCS7Padding( encStr, addressDic[ "Slot" ][ 0 ], addressDic[ "Slot" ][ 1 ] ,false); }
		catch { }

		int intIndex = resultStr.Length-1;
		if ( !string.IsNullOrEmpty(resultStr) ) { if ( resultStr[ 0 ] == '{' || resultStr[ 0 ] == '[' ) { if ( resultStr[ intIndex ] == '}' || resultStr[ intIndex ] == ']' ) { return resultStr; } } }

		resultStr = encStr;
		intIndex = resultStr.Length-1;
		if ( resultStr[0]=='{' || resultStr[ 0 ] == '[' ) { if ( resultStr[intIndex]=='}' || resultStr[ intIndex ] == ']' ) { return resultStr; } }

		return null;
	}

	/// <summary>
	/// Does nothing while saving is disabled. The encrypted text is stored in the cloud envelope as
	/// well as in PlayerPrefs, so GetSaveDataMetaForCloud includes the latest save only if SaveData
	/// ran first.
	/// </summary>
	public static void SaveData(bool saveCurrentTime)
	{
		if ( !enableSave ) { return; }

		if ( saveCurrentTime) { LastSavedTime = App.Instance.CurrentTime; }

		Dictionary<UserProperty.eDataKey, System.Object> saveDic = new Dictionary<eDataKey, object>();

		for (int i = 0; i < saveLoadByVersions.Count; i++)
		{
			var componant = saveLoadByVersions[i];
			componant.Save(saveDic);
		}
 
		string sourceStr = Json.Serialize(saveDic);
		Dictionary<ENCODEKEY,string> encodedDic = Encrypt.EncodeEncryptPKCS7Padding( sourceStr, addressDic[ "Slot" ][ 0 ], addressDic[ "Slot" ][ 1 ] );
		string encodedStr = encodedDic[ ENCODEKEY.Content ];
		dataForCloudDic["SaveData"] = encodedStr;

		PlayerPrefs.SetString(SAVE_KEY, encodedStr);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Moves the current local save to BACKUP_KEY, then replaces it with the payload last stored by
	/// LoadCloudData or SaveData.
	/// </summary>
	public static void SaveCloudDataToLocal()
	{
		PlayerPrefs.SetString( BACKUP_KEY , PlayerPrefs.GetString(SAVE_KEY) );
		PlayerPrefs.SetString(SAVE_KEY, dataForCloudDic[ "SaveData" ] );
		PlayerPrefs.Save();
	}

	public static void SetEnableSave() { enableSave = true; }
	public static void SetDisableSave() { enableSave = false; }

	/// <summary>
	/// Fills the summary fields from live state, with "Egg" carrying the Candy balance, and returns
	/// the whole envelope, including the SaveData string from the last save, as JSON.
	/// </summary>
	public static string GetSaveDataMetaForCloud()
	{
		dataForCloudDic[ "Device" ] = PhoneInfo.Model;
		dataForCloudDic[ "Level" ] = AccountLevel.Value.ToString();
		dataForCloudDic[ "Stage" ] = CurrentStage.Value.ToString();
		dataForCloudDic[ "Meat" ] = Meat.Value.ToString();
		dataForCloudDic[ "Gold" ] = Gold.Value.ToString();
		dataForCloudDic[ "Egg" ] = Candy.Value.ToString();
		dataForCloudDic[ "DateTime" ] = DateTime.Now.ToString();

		return Json.Serialize( dataForCloudDic );
	}


	/// <summary>
	/// Lobby beasts and beasts waiting in BeastEscQueue are written in the same shape, lobby first,
	/// so queued beasts are saved with their grid position too.
	/// </summary>
	public static List<Dictionary<eBeast, System.Object>> GetBeastInLobbyData()
	{
		var saveDataList = new List<Dictionary<eBeast, System.Object>>();

		for ( int i = 0; i < BeastInLobby.Count; i++ )
		{
			Dictionary<eBeast, System.Object> beast = new Dictionary<eBeast, System.Object>
			{
				{ eBeast.Serial, BeastInLobby[i].Serial },
				{ eBeast.ID, BeastInLobby[i].ID },
				{ eBeast.IsLock, BeastInLobby[i].IsLock },
				{ eBeast.Stamina, BeastInLobby[i].Stamina },
				{ eBeast.LobbyGridX, BeastInLobby[i].GridX },
				{ eBeast.LobbyGridY, BeastInLobby[i].GridY },
			};
			saveDataList.Add(beast);
		}

		foreach ( BeastData data in BeastEscQueue )
		{
			Dictionary<eBeast, System.Object> beast = new Dictionary<eBeast, System.Object>
			{
				{ eBeast.Serial, data.Serial },
				{ eBeast.ID, data.ID },
				{ eBeast.IsLock, data.IsLock },
				{ eBeast.Stamina, data.Stamina },
				{ eBeast.LobbyGridX, data.GridX },
				{ eBeast.LobbyGridY, data.GridY },
			};
			saveDataList.Add(beast);
		}

		return saveDataList;
	}

	public static Dictionary<int, Dictionary<eBeast, System.Object>> GetBeastSlotData()
	{
		Dictionary<int, Dictionary<eBeast, System.Object>> beastDic = new Dictionary<int, Dictionary<eBeast, System.Object>>();

		foreach ( KeyValuePair<int, BeastData> b in BeastSlots )
		{
			beastDic.Add(
				b.Key,
				new Dictionary<eBeast, System.Object>
				{
					{ eBeast.Serial, b.Value.Serial },
					{ eBeast.ID, b.Value.ID },
					{ eBeast.IsLock, b.Value.IsLock },
					{ eBeast.Stamina, b.Value.Stamina },
				} );
		}

		return beastDic;
	}

	public static Dictionary<eInvent, Dictionary<eInventData, System.Object>> GetInventLevelData()
	{
		Dictionary<eInvent, Dictionary<eInventData, System.Object>> beastDic = new Dictionary<eInvent, Dictionary<eInventData, System.Object>>();

		foreach ( KeyValuePair<eInvent, UserInventData> d in InventLevel )
		{
			beastDic.Add(
				d.Key,
				new Dictionary<eInventData, System.Object>
				{
					{ eInventData.Type, d.Value.Type },
					{ eInventData.Level, d.Value.Level },
					{ eInventData.LastLevelUpTime, d.Value.LastLevelUpTime },
				} );
		}

		return beastDic;
	}

	public static List<Dictionary<eEquip, System.Object>> GetEquipListData()
	{
		var equipDataDic = new List<Dictionary<eEquip, System.Object>>();

		foreach ( EquipData d in EquipList )
		{
			equipDataDic.Add(
				new Dictionary<eEquip, System.Object>
				{
					{ eEquip.ID, d.ID },
					{ eEquip.Level, d.Level },
					{ eEquip.Place, d.Place },
				} );
		}

		return equipDataDic;
	}

	public static List<Dictionary<eBossClear, System.Object>> GetBossClearInfosData()
	{
		List<Dictionary<eBossClear, System.Object>> bossClearDatas = new List<Dictionary<eBossClear, System.Object>>();

		foreach (BossClear clearInfo in BossClearInfos)
		{
			bossClearDatas.Add
				(
					new Dictionary<eBossClear, System.Object>
					{
						{ eBossClear.Stage, clearInfo.Stage },
						{ eBossClear.IsClear, clearInfo.IsClear },
					}
				);
		}

		return bossClearDatas;
	}



	/// <summary>
	/// Shows the local versus server comparison once the window has faded in. Listeners are cleared
	/// before new ones are added, so repeated calls do not stack handlers. Choosing the server
	/// writes it to local storage and offers only a button that quits the app. Choosing local, or a
	/// failed parse, resumes the game.
	/// </summary>
	public static void LoadUserPropertyFromCloud(string dataFromCloud)
	{
		bool isLoaded = LoadCloudData(dataFromCloud);

		App.UI.CallBlocker(true);

		if ( isLoaded)
		{
			UIWindowForCloud window = GameHost.Bind.Lobby.CloudCheckWindow;

			string serverInfo = App.Lang.Word( 82000973 );
			window.ServerInfo.text = string.Format( serverInfo, dataForCloudDic[ "Device" ], App.Lang.DateLocalize(DateTime.Parse(dataForCloudDic[ "DateTime" ])) );
			window.ServerLevel.text = string.Format("{0:##0}", Convert.ToInt64(dataForCloudDic[ "Level" ]));
			window.ServerStage.text = string.Format("{0:##0}", Convert.ToInt64( dataForCloudDic[ "Stage" ] ));
			window.ServerMeat.text = string.Format("{0:#,##0}", Convert.ToInt64(dataForCloudDic[ "Meat" ]));
			window.ServerGold.text = App.Lang.Gold(Convert.ToDouble(dataForCloudDic[ "Gold" ]),true);
			window.ServerCandy.text = string.Format("{0:#,##0}", Convert.ToInt64( dataForCloudDic[ "Egg" ] ));

			window.LocalStage.text = string.Format("{0:##0}", CurrentStage.Value);
			window.LocalLevel.text = string.Format("{0:##0}", AccountLevel.Value);
			window.LocalMeat.text = string.Format("{0:#,##0}", Meat.Value);
			window.LocalGold.text = App.Lang.Gold(Gold.Value, true);
			window.LocalCandy.text = string.Format("{0:#,##0}", Candy.Value);

			window.SelectServer.onClick.RemoveAllListeners();
			window.SelectLocal.onClick.RemoveAllListeners();

			App.UI.FadeInWindow(window.gameObject, 16f, true)
				.Subscribe(
					(_) => {
						App.UI.DismissBlocker();

						window.SelectServer.onClick.AddListener(() => {
							SaveCloudDataToLocal();
							App.RequestWaitBackkey++;
							App.UI.ShowOneButtonPopup(
								App.Lang.Word( 82000971 )
								, App.Lang.Word( 82000977 )
								, App.Lang.Word( 99000000 )
								, () => Application.Quit()
								, false
								, width : 165
								, height : 125);
							window.gameObject.SetActive(false); });

						window.SelectLocal.onClick.AddListener(() => {
    						OnCancelCloudDownload();
							window.gameObject.SetActive(false); });
						});
		}	else
			{
				App.UI.ShowOneButtonPopup(
					App.Lang.Word( 82000980 )
					, App.Lang.Word( 82000982 )
					, App.Lang.Word( 10 )
					, () => {
						App.UI.DismissBlocker();
					    OnCancelCloudDownload();
					}
					, false
					, width : 165
					, height : 130
					);
			}
	}

	/// <summary>
	/// Resumes the game and turns saving back on.
	/// </summary>
	public static void OnCancelCloudDownload()
	{
		App.RequestResumeGame();
		SetEnableSave();
	}

	/// <summary>
	/// rewardType must be one of the three updateGuideString keys. The counter is raised before the
	/// popup shows, and both OK and back call onOkay, so each popup lowers it exactly once.
	/// </summary>
	private static void showUpdateGuideWindow(Action onOkay, string rewardType)
	{
		eLang type = PhoneInfo.Language;

		if (!updateGuideString.ContainsKey(type))
		{
			type = eLang.EN;
		}

		UIWindowInfo noticeWindow = new UIWindowInfo
		{
			Title = updateGuideString[ type ][ rewardType ][ 0 ],
			Content = updateGuideString[ type ][ rewardType ][ 1 ],
		};

		noticeWindow.LBActive = false;
		noticeWindow.UseMargin = false;
		noticeWindow.MBActive = false;
		noticeWindow.RBActive = true;
		noticeWindow.RBttnText = App.Lang.Word( 10 );
		noticeWindow.RBttnAction = () => onOkay();
		noticeWindow.BackAction = () =>  noticeWindow.RBttnAction();
		noticeWindow.WidthSize = 150;
		noticeWindow.HeightSize = 130;

		queueUpdataPopupCount++;
		App.UI.ShowPopupWindow(noticeWindow);
	}

	private static void SetEditorTestData()
	{
	}

	/// <summary>
	/// Meat per quest level starts at 270, and the reduction grows with each step (subtracting 0,
	/// 20, 40...). Three levels therefore give 270 + 250 + 210 = 730. The 300 Candy is always
	/// granted, and the popup names Meat only when some Meat was added.
	/// </summary>
	private static void UpdateReward26(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 26) // 26을 일괄 보상지급에 사용하고, 21~25를 업데이트 버젼으로 사용함.
		{
			int storyQuestValue = QuestLevel[eQuest.NewBeast].Value;
			int mutantQuestValue = QuestLevel[eQuest.NewMutant].Value;
			int meatAmount = 0;
			int repeatQuestDefaultMeat = 270; int alterDefaultMeat = 20;

			for (int i = 0; i < storyQuestValue; i++)
			{
				repeatQuestDefaultMeat -= i * alterDefaultMeat;
				meatAmount += repeatQuestDefaultMeat;
			}

			repeatQuestDefaultMeat = 270;

			for (int i = 0; i < mutantQuestValue; i++)
			{
				repeatQuestDefaultMeat -= i * alterDefaultMeat;
				meatAmount += repeatQuestDefaultMeat;
			}

			Candy.Value += 300;

			if (meatAmount > 0)
			{
				Meat.Value += meatAmount;
				showUpdateGuideWindow(onOkay, "Meat/Egg");
			}
			else
			{
				showUpdateGuideWindow(onOkay, "Egg");
			}
		}
	}

	/// <summary>
	/// 200 Meat per level of each new-beast quest. Gold per minute and Gold balances above their
	/// thresholds are reduced to fixed values.
	/// </summary>
	private static void UpdateReward31(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 31)
		{
			int storyQuestValue = QuestLevel[eQuest.NewBeast].Value;
			int mutantQuestValue = QuestLevel[eQuest.NewMutant].Value;
			int meatAmount = 0;
			int repeatQuestDefaultMeat = 200;

			for (int i = 0; i < storyQuestValue; i++)
			{
				meatAmount += repeatQuestDefaultMeat;
			}

			for (int i = 0; i < mutantQuestValue; i++)
			{
				meatAmount += repeatQuestDefaultMeat;
			}

			if (meatAmount > 0)
			{
				Meat.Value += meatAmount;
				showUpdateGuideWindow(onOkay, "Meat");
			}

			if (BeastGoldPerMinute > 1.0E+11)
			{
				BeastGoldPerMinute = 9.9E+10;
			}

			if (Gold.Value > 1.0E+14)
			{
				Gold.Value = 7.865185E+12;
			}
		}
	}

	/// <summary>
	/// 1500 Meat plus 2500 per quest level, always granted. Levels 2 and 1 give 1500 + 7500 = 9000.
	/// </summary>
	private static void UpdateReward1012(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 1012)
		{
			int storyQuestValue = QuestLevel[eQuest.NewBeast].Value;
			int mutantQuestValue = QuestLevel[eQuest.NewMutant].Value;
			int meatAmount = 1500;
			int repeatQuestDefaultMeat = 2500;

			for (int i = 0; i < storyQuestValue; i++)
			{
				meatAmount += repeatQuestDefaultMeat;
			}

			for (int i = 0; i < mutantQuestValue; i++)
			{
				meatAmount += repeatQuestDefaultMeat;
			}

			Meat.Value += meatAmount;
			showUpdateGuideWindow(onOkay, "Meat");
		}
	}

	/// <summary>
	/// Adds a beast of the highest discovered ID, at full stamina with a fresh serial, when no
	/// lobby or slot beast has that ID.
	/// </summary>
	private static void UpdateReward1014(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 1014)
		{ // 보유중, 소유중인 몬스터가 없는경우, 로비에 최대등급 몬스터를 지급해줌.
			bool hasMaxIDInLobby = BeastInLobby.FindAll( b => b.ID == BeastKnownMaxID ).Count > 0;
			bool hasMaxIDInSlot = BeastSlots.Values.Any( b => b.ID == BeastKnownMaxID );
			bool needToDefreeze = !hasMaxIDInLobby && !hasMaxIDInSlot;

			if ( needToDefreeze )
			{
				float maxHP = GameHost.GameDB.GetBeastMaxStamina(BeastKnownMaxID);

				var newData = new BeastData( BeastKnownMaxID, ++SerialBeast, false, 0f );
				newData.Stamina = maxHP;

				BeastInLobby.Add( newData );
			}
		}
	}

	/// <summary>
	/// For each account level from 2 up to the current level, adds the amount by which the table
	/// reward exceeds the fixed amount formerly given (50 Egg / 30 Meat, or 100 / 100 at multiples
	/// of 100), floored at 0. For example, a table value of 80 Egg at level 2 adds 30.
	/// </summary>
	private static void UpdateReward1034(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 1034)
		{
			int accountLevel = AccountLevel.Value;
			Dictionary<int, AccountDB> db = GameHost.GameDB.AccountDic;

			int eggAmount = 0;
			int meatAmount = 0;
			for ( int i = 2 ; i < accountLevel + 1; i ++ )
			{
				int addingEgg = i % 100 == 0 ? 100 : 50;
				int addingMeat = i % 100 == 0 ? 100 : 30;

				int candyReward = db[i].CandyReward - addingEgg;
				candyReward = Mathf.Max( 0, candyReward);

				int meatReward = db[i].MeatReward - addingMeat;
				meatReward = Mathf.Max( 0, meatReward);

				eggAmount += candyReward;
				meatAmount += meatReward;
			}

			Dictionary<eQuest, QuestDB> questDB = GameHost.GameDB.QuestDic;

			int eggKeep = 0;
			int meatKeep = 0;
			foreach ( eQuest type in Enum.GetValues( typeof(eQuest)))
			{
				int questValue = QuestLevel[type].Value;

				switch (type)
				{
					case eQuest.NewBeast:
					case eQuest.NewMutant:
						int firstReward = 3000;
						int sumReward = 0;
						// New-beast quests compare reward records 1 to questValue against 3000,
						// while the other groups below compare records 0 to questValue - 1. These
						// differences are not floored and can reduce the total.
						for (int i = 1; i < (questValue+1); i++)
						{
							int reward = questDB[type].Value[i].Reward;
							int addedReward = reward - firstReward;
							sumReward += addedReward;
						}

						meatKeep += sumReward;
						break;

					case eQuest.AccountLevel:
					case eQuest.UseSupport:
					case eQuest.CreateBeast:
					case eQuest.EquipFind:
					case eQuest.SumBeastLevel:
						int firstRewardCandy = 50;
						int sumRewardCandy = 0;
						for (int i = 0; i < (questValue); i++)
						{
							int reward = questDB[type].Value[i].Reward;
							int addedReward = reward - firstRewardCandy;
							sumRewardCandy += addedReward;
						}

						eggKeep += sumRewardCandy;
						break;

					case eQuest.Stage:
					case eQuest.UnionBeast:
					case eQuest.EquipCook:
					case eQuest.InventProgress:
						int firstRewardMeat = 100;
						int sumRewardMeat = 0;
						for (int i = 0; i < (questValue); i++)
						{
							int reward = questDB[type].Value[i].Reward;
							int addedReward = reward - firstRewardMeat;
							sumRewardMeat += addedReward;
						}

						eggKeep += sumRewardMeat;
						break;
				}
			}

			int egg = eggAmount + eggKeep;
			int meat = meatAmount + meatKeep;

			// Grants only the positive totals and picks the matching notice. Nothing is granted or
			// shown when both totals are zero or less.
			if (egg > 0 && meat > 0)
			{
				Candy.Value += egg;
				Meat.Value += meat;
				showUpdateGuideWindow(onOkay, "Meat/Egg");
			}
			else if (egg > 0)
			{
				Candy.Value += egg;
				showUpdateGuideWindow(onOkay, "Egg");
			}
			else if (meat > 0)
			{
				Meat.Value += meat;
				showUpdateGuideWindow(onOkay, "Meat");
			}
		}
	}

	/// <summary>
	/// For each bought level, adds 3000 minus the current table cost.
	/// </summary>
	private static void UpdateReward1044(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 1044)
		{
			int keepCandy = 0;

			int level = LobbyFuncLevel[eLobbyStatus.UnionUpgradeChance].Value;
			Dictionary<int, UpgradeChanceDB> db = GameHost.GameDB.UpgradeChanceDic;

			for ( int i = 0 ; i < level ; i ++ )
			{
				int cost = db[i].Cost;
				int firstReward = 3000 - cost;
				keepCandy += firstReward;
			}

			if (keepCandy > 0)
			{
				Candy.Value += keepCandy;
				showUpdateGuideWindow(onOkay, "Egg");
			}
		}
	}

	/// <summary>
	/// Refunds the gap between the listed former price and the current price for each bought level.
	/// Costs of 800 and 1500 at level 2 give 200 + 500 = 700. Levels above 19 have no former price
	/// entry.
	/// </summary>
	private static void UpdateReward1047(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 1047)
		{
			Dictionary<int, int> prevDefaultPriceDic = new Dictionary<int, int>
			{
				{ 0, 1000 },
				{ 1, 2000 },
				{ 2, 3000 },
				{ 3, 4500 },
				{ 4, 6000 },
				{ 5, 8000 },
				{ 6, 10000 },
				{ 7, 15000 },
				{ 8, 20000 },
				{ 9, 30000 },
				{ 10, 45000 },
				{ 11, 65000 },
				{ 12, 90000 },
				{ 13, 120000 },
				{ 14, 150000 },
				{ 15, 200000 },
				{ 16, 300000 },
				{ 17, 450000 },
				{ 18, 600000 },
			};

			int keepCandy = 0;

			int level = LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value;
			Dictionary<int, CreatorUpgradeDB> db = GameHost.GameDB.CreatorUpgradeDic;

			for ( int i = 0 ; i < level ; i ++ )
			{
				int cost = db[i].Cost;
				int firstReward = prevDefaultPriceDic[i] - cost;
				keepCandy += firstReward;
			}

			if (keepCandy > 0)
			{
				Candy.Value += keepCandy;
				showUpdateGuideWindow(onOkay, "Egg");
			}
		}
	}

	/// <summary>
	/// Applies the same former-minus-current refund to creator stack, creator time, auto create,
	/// auto union and lobby space levels. Auto union reuses the auto-create price tables. Each
	/// invent level also adds 150 minus the current pick cost, so 4 levels at cost 100 add 200.
	/// </summary>
	private static void UpdateReward1048(Action onOkay, int loadedVersion)
	{
		if (loadedVersion < 1048)
		{
			int keepCandy = 0;
			var liveUpdate = new LiveUpdateData1048();

			Dictionary<int, int> creatorStackPriceBefore = liveUpdate.BeforeCreatorStackCostDic;
			int stackKeep = 0;
			int level1 = LobbyFuncLevel[eLobbyStatus.CreatorMaxCount].Value;
			Dictionary<int, CreatorTableDB> db1 = GameHost.GameDB.CreatorDic;
			for ( int i = 0 ; i < level1 ; i ++ )
			{
				int cost = db1[i].StackCountCost;
				int firstReward = creatorStackPriceBefore[i] - cost;
				stackKeep += firstReward;
			}

			Dictionary<int, int> creatorTimePriceBefore = liveUpdate.BeforeCreatorTimeCostDic;
			int timeKeep = 0;
			int level2 = LobbyFuncLevel[eLobbyStatus.CreatorTime].Value;
			Dictionary<int, CreatorTableDB> db2 = GameHost.GameDB.CreatorDic;
			for ( int i = 0 ; i < level2 ; i ++ )
			{
				int cost = db2[i].ReduceTimeCost;
				int firstReward = creatorTimePriceBefore[i] - cost;
				timeKeep += firstReward;
			}

			Dictionary<int, int> creatorAutoPriceBefore = liveUpdate.BeforeAutoCostDic;
			int autoCreateKeep = 0;
			int level3 = LobbyFuncLevel[eLobbyStatus.AutoCreate].Value;
			Dictionary<int, CreatorAutoDB> db3 = GameHost.GameDB.CreatorAutoDic;
			for ( int i = 0 ; i < level3 ; i ++ )
			{
				int cost = db3[i].Cost;
				int firstReward = creatorAutoPriceBefore[i] - cost;
				autoCreateKeep += firstReward;
			}

			int autoUnionKeep = 0;
			int level4 = LobbyFuncLevel[eLobbyStatus.AutoUnion].Value;
			for ( int i = 0 ; i < level4 ; i ++ )
			{
				int cost = db3[i].Cost;
				int firstReward = creatorAutoPriceBefore[i] - cost;
				autoUnionKeep += firstReward;
			}

			Dictionary<int, int> lobbySpacePriceBefore = liveUpdate.BeforeLobbySpaceCostDic;
			int lobbySpaceKeep = 0;
			int level5 = LobbyFuncLevel[eLobbyStatus.Space].Value;
			Dictionary<int, LobbySpaceDB> db4 = GameHost.GameDB.LobbySpaceDic;
			for ( int i = 0 ; i < level5 ; i ++ )
			{
				int cost = db4[i].Cost;
				int firstReward = lobbySpacePriceBefore[i] - cost;
				lobbySpaceKeep += firstReward;
			}

			int newBookRegisterKeep = 0;
			int newBookRegisterDefault = 150;
			int candyCost = GameHost.GameDB.InventPickCost;
			int addCandyReward = newBookRegisterDefault - candyCost;
			int newBookRegisterCount = 0;
			foreach (var pair in InventLevel)
			{
				newBookRegisterCount += pair.Value.Level;
			}
			newBookRegisterKeep = newBookRegisterCount * addCandyReward;


			keepCandy = stackKeep + timeKeep + autoCreateKeep + autoUnionKeep + lobbySpaceKeep + newBookRegisterKeep;

			if (keepCandy > 0)
			{
				Candy.Value += keepCandy;
				showUpdateGuideWindow(onOkay, "Egg");
			}
		}
	}

	/// <summary>
	/// Runs on every load until the flag is set, independent of save version. The grant happens
	/// only when the popup is closed, and new players are not saved here.
	/// </summary>
	public static void EventReward181214(Action onOkay, bool isNewPlayer)
	{
		if (Event_EggMeat_181214) { return; }

		string title = App.Lang.Word(50710002);
		// Strips the "+ " text from the localized title before it is shown.
		title = title.Replace("+ ", string.Empty);
		UIWindowInfo noticeWindow = new UIWindowInfo
		{
			Title = title,
			Content = App.Lang.Word(120000001),
		};

		noticeWindow.LBActive = false;
		noticeWindow.UseMargin = false;
		noticeWindow.MBActive = false;
		noticeWindow.RBActive = true;
		noticeWindow.RBttnText = App.Lang.Word(10);
		noticeWindow.RBttnAction = () =>
		                           {
										Candy.Value += 3000L;
										Meat.Value += 10000L;

										Event_EggMeat_181214 = true;
										if (!isNewPlayer) { SaveData(false); }
										onOkay();
									};
		noticeWindow.BackAction = () => noticeWindow.RBttnAction();
		noticeWindow.WidthSize = 150;
		noticeWindow.HeightSize = 105;

		queueUpdataPopupCount++;
		App.UI.ShowPopupWindow(noticeWindow);
	}
}
