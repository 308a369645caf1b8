/*
 * Builds the boss for the current stage when the stage is a boss stage. It instantiates the boss
 * prefab at the boss area, attaches a Boss subclass chosen by the status ID, then fills in and
 * initializes its stats. The boss is added to a wreck list shared with the caller. Initialize must
 * run before Prepare, and a stage change goes through the same path as Prepare.
 */
using System.Collections.Generic;
using UnityEngine;


public class BattleBossGenerator {
    Boss curStageBoss;
    Transform parentTrans;
    BattleMapGenerator mapGenerator;
    GameData gameDB;
    List<Wreck> wreckContainer;

    /// <summary>
    /// The spawn point takes the boss area's x and z from the wreck spawn zones and replaces y with
    /// the map generator's local Y, so the boss stands at map height rather than at the marker's
    /// own height.
    /// </summary>
    Vector3 bossSpawnPos {
        get {
            var wreckSpawnZone = App.Instance.MapElements.WreckSpawnZones;
            var pos = wreckSpawnZone.BossArea.position;
            pos.y = mapGenerator.MapLocalPosY;
            return pos;
        }
    }


    /// <summary>
    /// Must run before Prepare. It caches the parent transform, map generator and database, and
    /// keeps the caller's list by reference so a boss added here appears in the caller's
    /// collection.
    /// </summary>
    public void Initialize(List<Wreck> wreckContainer) {
        parentTrans = GameHost.Bind.Battle.WrecksParent;
        mapGenerator = GameHost.BattleMapGenerator;
        gameDB = GameHost.GameDB;
        this.wreckContainer = wreckContainer;
    }

    /// <summary>
    /// On a non-boss stage this only clears the reference, so PrepareBossPower then does nothing;
    /// on a boss stage it creates a fresh boss at the spawn point.
    /// </summary>
    public void Prepare() {
        if (!UserProperty.IsBossStage) {
            curStageBoss = null;
            return;
        }
        curStageBoss = null;

        createBoss(bossSpawnPos);
    }

    public void PrepareBossPower() {
        if (curStageBoss != null) {
            curStageBoss.PrepareBossPower();
        }
    }

    public void ListenToStageChangeEvent() {
        Prepare();
    }

    /// <summary>
    /// The boss ID comes from the current stage, and stats are looked up by both ID and stage, so
    /// one boss can carry different stats on different stages.
    /// </summary>
    void createBoss(Vector3 spawnPos) {
        long curStage = UserProperty.CurrentStage.Value;
        int bossID = IDFinder.FindCurrentStageBossID(curStage);
        WreckStatus bossStatus = gameDB.GetRelevantBossStatus(bossID, curStage);
        curStageBoss = instantiateBoss(bossStatus, spawnPos);

        wreckContainer.Add(curStageBoss);
    }

    Boss instantiateBoss(WreckStatus status, Vector3 spawnPos) {
        var bossPrefab = status.Prefab;
        var instantiateBoss = GameObjectCreator.Instantiate(bossPrefab, spawnPos, parentTrans);
        var bossComponent = addBossComponent(instantiateBoss, status);

        return bossComponent;
    }

    Boss addBossComponent(GameObject instantiateBoss, WreckStatus status) {

        Boss boss = null;
        int wreckID = status.ID;

        // The status ID picks which Boss subclass drives the object; several IDs map to the same
        // BossParkingTower behaviour.
        switch (wreckID) {
            case 4100301:
                boss = instantiateBoss.AddComponent<BossLast>();
                break;
            case 4101301:
                boss = instantiateBoss.AddComponent<BossUnderConstructB>();
                break;
            case 4101302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4102301:
                boss = instantiateBoss.AddComponent<BossMace>();
                break;
            case 4102302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4103301:
                boss = instantiateBoss.AddComponent<BossMeatMania>();
                break;
            case 4103302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4104301:
                boss = instantiateBoss.AddComponent<BossSlasher>();
                break;
            case 4104302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4105301:
                boss = instantiateBoss.AddComponent<BossGeneral>();
                break;
            case 4105302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4106301:
                boss = instantiateBoss.AddComponent<BossRocket>();
                break;
            case 4106302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4107301:
                boss = instantiateBoss.AddComponent<BossAudioMania>();
                break;
            case 4107302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4108301:
                boss = instantiateBoss.AddComponent<BossGreenLight>();
                break;
            case 4108302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;
            case 4109301:
                boss = instantiateBoss.AddComponent<BossEvilKing>();
                break;
            case 4109302:
            case 4100302:
                boss = instantiateBoss.AddComponent<BossParkingTower>();
                break;

        }

        // Stat must be set before Initialize, because Boss.Initialize resets HP from Stat.MaxHP.
        boss.Stat = status;
        boss.Initialize();
        return boss;

    }


}
