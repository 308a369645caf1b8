/*
 * Spawns a stage's obstacles under one parent transform and keeps them in GenerateWrecks for
 * battle queries: first a random number of bollards, then one wreck. Each entry is placed at the
 * spawn position of the battle zone that matches its list index. Initialize must run before
 * PrepareWrecks, because setWreck reads the parent transform and camera director that Initialize
 * caches. A stage change destroys every spawned object and rebuilds the list. Position queries
 * skip wrecks in Battle_Death, and FindMostLeftSideLiveWreck reuses a cached wreck until it dies,
 * then rescans the list.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections.Generic;
using System;
using System.Linq;

public class BattleWreckGenerator
{
  /// <summary>
  /// Cache for FindMostLeftSideLiveWreck. PrepareWrecks sets it to the entry at index 0, and it is
  /// replaced by the first non-dead entry in list order once it dies.
  /// </summary>
  private Wreck mostLeftSideLiveWreck;

  private Transform wrecksParentTransform;

  private BattleCameraDirector battleCamDirector;


  public BattleWreckGenerator()
  {
    GenerateWrecks = new List<Wreck>();
  }

  /// <summary>
  /// An index at or past Count returns null instead of throwing; a negative index still goes to the
  /// list.
  /// </summary>
  public Wreck this[int index]
  {
    get
    {
      if (index >= GenerateWrecks.Count)
        return null;

      return GenerateWrecks[index];
    }
  }

  public List<Wreck> GenerateWrecks
  { get; private set; }

  public int WreckCount
  {
    get
    {
      // Example: a boss stage with three generated entries reports 2.
      int wreckCount = GenerateWrecks.Count;
      // 보스 같은 경우 Wreck이 아닌 WreckBoss가 하나 있다.
      if (UserProperty.IsBossStage)
        wreckCount -= 1;
      return wreckCount;
    }
  }

  /// <summary>
  /// Must run before PrepareWrecks, since setWreck uses both cached references.
  /// </summary>
  public void Initialize()
  {
    wrecksParentTransform = GameHost.Bind.Battle.WrecksParent;
    battleCamDirector = App.Instance.BattleCamera.GetComponent<BattleCameraDirector>();
  }

  /// <summary>
  /// 볼라드와 전선들을 생성한다.
  /// </summary>
  public void PrepareWrecks()
  {
    prepareBollard();
    prepareWreck();

    // Seeds the cache with index 0, which is the first bollard when any were made and the wreck
    // otherwise; the list must not be empty here.
    mostLeftSideLiveWreck = GenerateWrecks[0];
  }

  /// <summary>
  /// 스테이지상에 모든 전선을 제거하고 새로 전선과 볼라드를 스폰한다.
  /// </summary>
  public void ListenToStageChangeEvent()
  {
    // Destroying the old objects before Clear keeps the new spawn from piling onto the previous
    // stage's set.
    foreach (var wreck in GenerateWrecks)
      GameObject.Destroy(wreck.gameObject);

    GenerateWrecks.Clear();
    PrepareWrecks();
  }

  public Wreck FindWreckInRange(float startX, float endX)
  {
    // Returns the first entry in list order whose x lies inside the inclusive range and is not
    // dying; for example, with startX 2 and endX 5, a wreck at x 5 matches.
    Wreck inRangeWreck = 
      GenerateWrecks.FirstOrDefault(wreck => (startX <= wreck.transform.position.x && wreck.transform.position.x <= endX) && wreck.CurrentState != ePawnState.Battle_Death);
    if (inRangeWreck == null)
      return null;

    return inRangeWreck;
  }

  public bool IsWreckInRange(float rangeStartX, float rangeEndX)
  {
    Wreck foundWreck = FindWreckInRange(rangeStartX, rangeEndX);
    if (foundWreck == null)
      return false;
    return true;
  }

  private void prepareBollard()
  {
    List<WreckStatus> generateBollardStatus = getRandomBollardStatus();
    if (generateBollardStatus == null)
      return;

    // Bollards take zone indices from 0 up. prepareWreck then passes GenerateWrecks.Count, so the
    // wreck takes the next zone: two bollards use zones 0 and 1, and the wreck uses zone 2.
    setWrecks(generateBollardStatus, 0);
  }

  private void prepareWreck()
  {
    WreckStatus status = prepareWreckStatus();
    setWreck(status, GenerateWrecks.Count);

    for (var i = 0; i < GenerateWrecks.Count; i++)
    {
      var currentWreck = GenerateWrecks[i];
      float wreckPosX = currentWreck.transform.position.x;
    }

  }

  private void setWrecks(List<WreckStatus> curStageWrecks, int startIndex)
  {
    int index = startIndex;

    foreach (var wreckStatus in curStageWrecks)
    {
      setWreck(wreckStatus, index);
      index++;
    }
  }

  private void setWreck(WreckStatus wreckStatus, int index)
  {
    WreckSpawnZones zones = App.Instance.MapElements.WreckSpawnZones;

    Wreck wreck = instaniateWreckObject(wreckStatus, wrecksParentTransform);
    // List position alone decides the zone, through a direct cast to eBattleZone.
    var zone = (eBattleZone)index;

    Vector3 spawnPos = zones.GetSpawnPosition(zone, eSpawnArea.Wreck);
    wreck.SetPositionAndScale(spawnPos);

    GenerateWrecks.Add(wreck);

    // Every spawned entry forwards its behavior broadcasts to the battle camera director.
    wreck.OnBehaviorScoreBroadcaster.Subscribe(battleCamDirector.ListenToBehaviorState);
  }

  /// <summary>
  /// Checks HP only, while IsAllDeathState checks the pawn state; both return true for an empty
  /// list.
  /// </summary>
  public bool IsAllDeath()
  {
    foreach (var wreck in GenerateWrecks)
    {
      if (wreck.Stat.HP > 0)
        return false;
    }
    return true;
  }

  public bool IsAllDeathState()
  {
    foreach (var wreck in GenerateWrecks)
    {
      if (wreck.CurrentState != ePawnState.Battle_Death)
        return false;
    }
    return true;
  }

  public bool IsCollisionWreck(float attackerPosX, float range)
  {
    Wreck liveWreck = FindMostLeftSideLiveWreck();
    if (liveWreck == null)
      return false;

    // True when the front live wreck's x is at or left of attackerPosX + range. Example: attacker
    // at 1 with range 3 collides with a wreck at 4 but not one at 4.5.
    return IsCollisionWreck(liveWreck, attackerPosX + range);
  }

  public bool IsCollisionWreck(Wreck targetWreck, float comparePosX)
  {
    if (targetWreck == null)
      return false;

    if (targetWreck.transform.position.x <= comparePosX)
      return true;

    return false;
  }

  public long GetCrackTotalGoldByWreck()
  {
    // Reads crack gold from the entry at index 0 only.
    return GenerateWrecks[0].Stat.CrackTotalGold;
  }

  public Wreck FindMostLeftSideLiveWreck()
  {
    // Once every entry has died the cache stays null, and this returns null until PrepareWrecks
    // seeds it again.
    if (mostLeftSideLiveWreck == null)
      return null;

    if (mostLeftSideLiveWreck.CurrentState != ePawnState.Battle_Death)
      return mostLeftSideLiveWreck;

    int len = GenerateWrecks.Count;
    Wreck currentWreck = null;
    mostLeftSideLiveWreck = null;

    for (var i = 0; i < len; ++i)
    {
      currentWreck = GenerateWrecks[i];
      if (currentWreck.CurrentState != ePawnState.Battle_Death)
      {
        mostLeftSideLiveWreck = currentWreck;
        break;
      }
    }

    return mostLeftSideLiveWreck;
  }

  private Wreck instaniateWreckObject(WreckStatus wreckStatus, Transform wreckGroupTransform)
  {
    GameObject resource = wreckStatus.Prefab;
    GameObject wreckObj = GameObjectCreator.Instantiate(resource, Vector3.zero, wreckGroupTransform);
    Wreck wreck = addComponentByWreckType(wreckStatus, wreckObj);
    return wreck;
  }

  private Wreck addComponentByWreckType(WreckStatus wreckStatus, GameObject instaniateObj)
  {
    Wreck wreck = null;

    // Status IDs of 2300000 and above get no Wreck component, and null is returned for them.
    bool isBollard = 2300000 <= wreckStatus.ID;
    if (isBollard)
      return wreck;

    wreck = instaniateObj.AddComponent<Wreck>();
    wreck.InitizlieWholeInfo(wreckStatus);
    return wreck;
  }

  private WreckStatus prepareWreckStatus()
  {
    int[] wreckCandidateIDs = IDFinder.FindCurrentStageWreckIDs();

    // A stage with no wreck candidates yields a null status.
    if (wreckCandidateIDs.Length == 0)
      return null;

    // The int overload's upper bound is exclusive, so the index runs from 0 to Length - 1.
    int randomIndex = UnityEngine.Random.Range(0, wreckCandidateIDs.Length);
    int characterID = wreckCandidateIDs[randomIndex];

    long currentStageID = UserProperty.CurrentStage.Value;
    WreckStatus wreckStatus = GameHost.GameDB.GetRelevantWreckStatus(characterID, currentStageID);

    return wreckStatus;
  }

  private List<WreckStatus> getRandomBollardStatus()
  {
    int bollardGenerateNum = findBollardGenerateNum();
    List<WreckStatus> generateWreckStatuses = new List<WreckStatus>();

    int[] bollardCandidateIDs = IDFinder.FindCurrentStageBollardIDs();

    // Each pick is drawn independently, so the same bollard ID can appear more than once.
    for (var i = 0; i < bollardGenerateNum; ++i)
    {
      int randomIndex = UnityEngine.Random.Range(0, bollardCandidateIDs.Length);
      int characterID = bollardCandidateIDs[randomIndex];
      long currentStageID = UserProperty.CurrentStage.Value;
      WreckStatus wreckStatus = GameHost.GameDB.GetRelevantWreckStatus(characterID, currentStageID);
      generateWreckStatuses.Add(wreckStatus);
    }

    return generateWreckStatuses;
  }

  private int findBollardGenerateNum()
  {
    LongEnc currentStage = UserProperty.CurrentStage;
    int periodIndex = GameHost.StagePeriodIndex;
    int bollardNum = 0;

    // Periods outside 1 to 10 keep the default of 0.
    switch (periodIndex)
    {
      case 1: bollardNum = 1; break;

      case 2: bollardNum = 0; break;

      case 3: bollardNum = 1; break;

      case 4: bollardNum = 1; break;

      case 5: bollardNum = 2; break;

      case 6: bollardNum = 1; break;

      case 7: bollardNum = 2; break;

      case 8: bollardNum = 2; break;

      case 9: bollardNum = 3; break;

      case 10: bollardNum = 3; break;
    }

    // In period 1, stages 1 through 10 get no bollard, overriding the table's value of 1.
    if (0 < currentStage.Value && currentStage.Value < 11 && periodIndex == 1)
      bollardNum = 0;

    return bollardNum;
  }
}
