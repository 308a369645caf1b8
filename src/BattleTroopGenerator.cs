/*
 * Spawns enemy troops into the front and behind spawn areas for each stage except stage 1, and
 * tracks them for range queries and teardown. Initialize must run first. PrepareTroops fills
 * GenerateTroops from the front templates and then the behind templates, mapping each template's
 * index to a battle zone. Troop IDs are drawn at random from the current stage's ground and fly
 * pools, and flyers are allowed from stage 120 on. Once all troops exist, each one gets the same
 * DPS from the DB, based on the total count and the stage, and ListenToStageChangeEvent destroys
 * every tracked troop before preparing again.
 */
using System.Collections.Generic;
using UnityEngine;


/*
 * 전투 스테이지에 들어갔을 때 닥쳐오는 적 Troop을 만들어냅니다.
 * 이 클래스는 스테이지 전투를 하는 도중 소환된
 * 적 Troop에 대한 정보를 가지고 있습니다.
 */

public class BattleTroopGenerator
{
    /// <summary>
    /// Stage from which fly-role IDs may be drawn, and from which the last behind group may be
    /// entirely flyers.
    /// </summary>
    public readonly int FLY_TROOP_APPEAR_STAGE_NUM = 120;

    public List<Troop> GenerateTroops;
    public List<Troop> ReserveDestroyTroops;

    /// <summary>
    /// Updated to GenerateTroops.Count after each template pass; setAllTroopPower loops up to this
    /// value.
    /// </summary>
    public int CurStageTotalTroopNum;

    private WreckSpawnZones wreckSpawnZones;
    private Transform troopParentTransform;
    private SpawnTemplateElements spawnElements;

    public void Initialize()
    {
        troopParentTransform = GameHost.Bind.Battle.TroopsParent;
        wreckSpawnZones = App.Instance.MapElements.WreckSpawnZones;
        spawnElements = App.Instance.SpawnElements;
        GenerateTroops = new List<Troop>();
        ReserveDestroyTroops = new List<Troop>();
    }

    public void PrepareTroops()
    {
        // Stage 1 spawns no troops, so GenerateTroops stays empty after the teardown.
        if (UserProperty.CurrentStage.Value == 1)
        {
            return;
        }

        // Front troops are created first, so they occupy the start of GenerateTroops.
        createTroopBySpawnTemplate(eSpawnArea.FrontTroop);
		createTroopBySpawnTemplate(eSpawnArea.BehindTroop);

        // Power is assigned only after both passes, so the DPS split counts every troop.
        setAllTroopPower();
    }

    public void ListenToStageChangeEvent()
    {
        destroyWholeTroop();
        PrepareTroops();
    }

    private void createTroopBySpawnTemplate(eSpawnArea where)
    {
        long curStageNum = UserProperty.CurrentStage.Value;
        List<SpawnTemplate> spawnTemplates = spawnElements.FindTemplateByWreckCount(where, GameHost.CurStageWreckNum);

        for (int i = 0; i < spawnTemplates.Count; ++i)
        {
            SpawnTemplate spawnTemplate = spawnTemplates[i];
            List<SpawnUnit> spawnUnits = spawnTemplate.CreateRandomOrderSpawnUnits(curStageNum, where);
            // spawn 된 몬스터들이 날아다닐 수 있는지
            List<int> spawnedTroopID = null;
            bool isIncreasePosY = false;

            //생성될 몬스터 ID들을 가져온다. (Pick To Spawn)
            if (isBehindTroopByLastWreck(spawnTemplates.Count, i, where))
            {
                spawnedTroopID = getTroopIDsByFlyRole(where, curStageNum, spawnUnits.Count);
                // The raised-Y flag is set for the whole template only when the fly list is not
                // empty; otherwise the group falls back to the mixed pick without it.
                isIncreasePosY = spawnedTroopID.Count > 0;
                if (!isIncreasePosY)
                {
                    spawnedTroopID = getTroopIDsByAnyRole(where, curStageNum, spawnUnits.Count);
                }
            }
            else
            {
                //만약 이후의 스테이지라면 날아다니는 몬스터도 나올 수 있도록 설정한다.
                spawnedTroopID = getTroopIDsByAnyRole(where, curStageNum, spawnUnits.Count);
            }

            for (int j = 0; j < spawnUnits.Count; ++j)
            {
                // The template index is cast to eBattleZone, so template i spawns into zone i.
                SpawnArea spawnArea = wreckSpawnZones.GetSpawnArea((eBattleZone)i, where);
                SpawnUnit spawnUnit = spawnUnits[j];

                // Unit j takes the j-th drawn ID; the ID lists are built with one entry per spawn
                // unit.
                Troop createdTroop = createTroop(spawnUnit, spawnArea, spawnedTroopID[j], isIncreasePosY);

                GenerateTroops.Add(createdTroop);
            }
        }
        // Runs after the front pass and again after the behind pass, and ends holding the total.
        CurStageTotalTroopNum = GenerateTroops.Count;
    }

    private bool isBehindTroopByLastWreck(int templateCount, int curIndex, eSpawnArea where)
    {
        //뒤에서 나타나는 몬스터가 날아다닐 수 있는지 없는지 별도 체크처리를 해야 한다.
        return (templateCount - 1 == curIndex) && UserProperty.CurrentStage.Value >= FLY_TROOP_APPEAR_STAGE_NUM && where == eSpawnArea.BehindTroop;
    }

    private List<int> getTroopIDsByAnyRole(eSpawnArea where, long stage, int createCount)
    {
        List<int> result = new List<int>(createCount);
        List<int> flyIDs = IDFinder.FindCurrentStageTroopIDsByRole(eTroopRole.Fly);
        List<int> groundIDs = IDFinder.FindCurrentStageTroopIDsByRole(eTroopRole.Ground);

        //날아다니는 몬스터가 나올 수 있는 스테이지라면
        if (stage >= FLY_TROOP_APPEAR_STAGE_NUM && flyIDs.Count > 0)
        {
            // Fly IDs are added first, so the first units of the group (in the random order from
            // CreateRandomOrderSpawnUnits) become flyers.
            int flyCreateCount = getFlyTroopCreateCount(where);

            for (int i = 0; i < flyCreateCount; ++i)
            {
                int randIndex = Random.Range(0, flyIDs.Count);
                //소환할 몬스터 id를 뽑아낸다.
                int troopID = flyIDs[randIndex];

                result.Add(troopID);
            }

            //날아다니는 몬스터를 제외한 나머지를 랜덤으로 생성을 해준다.
            createCount -= flyCreateCount;
        }

        for (int i = 0; i < createCount; ++i)
        {
            int randIndex = Random.Range(0, groundIDs.Count);
            int troopID = groundIDs[randIndex];

            result.Add(troopID);
        }

        return result;
    }

    private List<int> getTroopIDsByFlyRole(eSpawnArea where, long stage, int createCount)
    {
        List<int> result = new List<int>(createCount);
        List<int> flyIDs = IDFinder.FindCurrentStageTroopIDsByRole(eTroopRole.Fly);

        //날아다니는 몬스터가 나올 수 있는 스테이지라면
        if (stage >= FLY_TROOP_APPEAR_STAGE_NUM && flyIDs.Count > 0)
        {
            // Counts down createCount times; no IDs are added before stage 120 or when the fly
            // pool is empty.
            for (int i = createCount; i-- > 0;)
            {
                int randIndex = Random.Range(0, flyIDs.Count);
                //소환할 몬스터 id를 뽑아낸다.
                int troopID = flyIDs[randIndex];

                result.Add(troopID);
            }
        }

        return result;
    }

    private int getFlyTroopCreateCount(eSpawnArea where)
    {
        int min = 0;

        if(where == eSpawnArea.BehindTroop)
        {
            min = 1;
        }

        //날아다니는 트룹은 최대 2마리만 소환하도록 한다.
        int result = Random.Range(min, 3);
        return result;
    }

    private Troop createTroop(SpawnUnit spawnUnit, SpawnArea spawnArea, int troopID, bool isIncreaseFlyTroopPosY)
    {
        // Builds the status from the ID before the prefab is instantiated; InitializeWholeInfo
        // runs before InitializeTransform.
        WreckStatus ws = GameHost.CreateWreckStatus(troopID);
        TroopDB db = GameHost.GameDB.TroopDBDic[troopID];
        Troop t = instantiateTroopObject(db.Prefab, troopParentTransform);
        //타입에 따른 정보와 Status를 초기화해줍니다.
        t.InitializeWholeInfo(ws, db, spawnUnit.OwnerLane);
        //Troop의 Transfrom에 대한 정보를 초기화합니다.
        t.InitializeTransform(spawnUnit, spawnArea, isIncreaseFlyTroopPosY);

        return t;
    }
    
    private Troop instantiateTroopObject(GameObject prefab, Transform parent)
    {
        GameObject go = GameObjectCreator.Instantiate(prefab, Vector3.zero, parent);
        // Adds the Troop component to the instantiated object; nothing here looks for a Troop
        // already on the prefab.
        Troop troop = go.AddComponent<Troop>();

        return troop;
    }

    private void setAllTroopPower()
    {
        long curStageNum = UserProperty.CurrentStage.Value;
        // One DPS value is shared by every troop, based on the total count and the stage.
        float eachTroopDPS = GameHost.GameDB.GetEachTroopDPS(CurStageTotalTroopNum, curStageNum);

        for (int i = 0; i < CurStageTotalTroopNum; ++i)
        {
            GenerateTroops[i].InitializeStatusPower(eachTroopDPS);
        }
    }

    /// <summary>
    /// 범위안에 있는 모든 트룹을 찾습니다.
    /// </summary>
    /// <returns>현재 있는 트룹</returns>
    public List<Troop> FindTroopsInRange(float startX, float endX)
    {
        Troop curTroop = null;
        float curTroopX = 0;
        int genTroopCount = GenerateTroops.Count;
        List<Troop> result = new List<Troop>();

        for (int i = 0; i < genTroopCount; ++i)
        {
            curTroop = GenerateTroops[i];
            curTroopX = curTroop.transform.position.x;

            // Both ends are inclusive, and troops in the Battle_Death state are skipped.
            if (startX <= curTroopX && curTroopX <= endX && curTroop.CurrentState != ePawnState.Battle_Death)
            {
                result.Add(curTroop);
            }
        }

        if (result.Count == 0)
        {
            // Returns null when nothing matches; GetTroopsInRange turns that into an empty list.
            return null;
        }
        else
        {
            return result;
        }
    }

    public List<Troop> GetTroopsInRange(RangeXInfo range)
    {
        return FindTroopsInRange(range.StartX, range.EndX) ?? new List<Troop>();
    }

    /// <summary>
    /// Destroys the objects in both lists and then clears the lists, so the next PrepareTroops
    /// starts from empty lists.
    /// </summary>
    private void destroyWholeTroop()
    {
        for(int i = 0; i < ReserveDestroyTroops.Count; ++ i)
        {
            Troop troop = ReserveDestroyTroops[i];

            GameObject.Destroy(troop.gameObject);
        }

        foreach(Troop troop in GenerateTroops)
        {
            GameObject.Destroy(troop.gameObject);
        }

        GenerateTroops.Clear();
        ReserveDestroyTroops.Clear();
    }
}
