/*
 * Holds the normal and boss map prefabs keyed by SubId. InitializeElement removes duplicate
 * SubIds, sorts by SubId, registers every remaining entry in GameHost.GameDB.MapDic, and then
 * initializes the wreck spawn zones. Duplicates are removed before the adds, so each array adds
 * each SubId only once.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 게임에서 사용될 맵(스테이지배경)을 저장하는 데이터베이스
/// </summary>
public class MapElements : ScriptableObject {
    [SerializeField]
    private MapSet[] mapSets;

    [Space(10)]
    [SerializeField]
    private MapSet[] bossMapSets;

    [Space(10)]
    [SerializeField]
    private WreckSpawnZones wreckSpawnZones;

    public MapSet[] MapSets => mapSets;
    public MapSet[] BossMapSets => bossMapSets;
    public WreckSpawnZones WreckSpawnZones => wreckSpawnZones;

    public void InitializeElement() {
        distinctByID();
        sortByID();

        initializeMapDB();

        wreckSpawnZones.Initialize();
    }

    private void sortByID() {
        mapSets = mapSets
            .OrderBy(mapSet => mapSet.SubId)
            .ToArray();

        bossMapSets = bossMapSets
            .OrderBy(set => set.SubId)
            .ToArray();
    }

    private void distinctByID() {
        // GroupBy keeps groups in order of first appearance and First takes the earliest entry, so
        // SubIds [3, 1, 3] become [3, 1], which sortByID then turns into [1, 3].
        mapSets = mapSets
            .GroupBy(mapSet => mapSet.SubId)
            .Select(group => group.First())
            .ToArray();

        bossMapSets = bossMapSets
            .GroupBy(set => set.SubId)
            .Select(group => group.First())
            .ToArray();
    }

    private void initializeMapDB() {
        elementToGameDBMapDic(mapSets);
        elementToGameDBBossMapDic(bossMapSets);
    }

    private void elementToGameDBMapDic(MapSet[] sourceMaps) {
        for (int i = 0; i < sourceMaps.Length; i++) {
            int ID = sourceMaps[i].SubId;
            // Normal maps take their type from GameDB by SubId, while boss maps below are always
            // typed Boss.
            eMapType type = GameHost.GameDB.GetMapTypeById(ID);

            MapDB mapDB = new MapDB();
            mapDB.Type = type;
            mapDB.Prefab = sourceMaps[i].MapPrefab;

            // Normal and boss maps go into this one shared collection, keyed by SubId.
            GameHost.GameDB.MapDic.Add(sourceMaps[i].SubId, mapDB);
        }
    }

    private void elementToGameDBBossMapDic(MapSet[] sourceMaps) {
        for (int i = 0; i < sourceMaps.Length; i++) {
            MapDB mapDB = new MapDB();
            mapDB.Type = eMapType.Boss;
            mapDB.Prefab = sourceMaps[i].MapPrefab;

            GameHost.GameDB.MapDic.Add(sourceMaps[i].SubId, mapDB);
        }
    }

    [System.Serializable]
    public class MapSet {
        public int SubId;
        public GameObject MapPrefab;
    }
}
