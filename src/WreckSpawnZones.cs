/*
 * Builds a lookup from battle zone and area kind to SpawnArea values taken from each zone's area
 * sprites, and answers queries for an area or a spawn position. Initialize must run before any
 * query. Zones are matched to BattleZones by list index, so the list must follow the order of the
 * eBattleZone values.
 */
using System.Collections.Generic;
using UnityEngine;

public class WreckSpawnZones : MonoBehaviour
{
    public Dictionary<eBattleZone, Dictionary<eSpawnArea, SpawnArea>> SpawnAreaDic;
    public List<BattleZone> BattleZones;
    public Transform BossArea;

    public void Initialize()
    {
        int ZoneCount = 4;
        // Only these four zone keys exist. createSpawnArea uses the indexer to look up its zone,
        // which throws KeyNotFoundException for any other key.
        SpawnAreaDic = new Dictionary<eBattleZone, Dictionary<eSpawnArea, SpawnArea>>(ZoneCount)
        {
            {eBattleZone.BattleZone1, new Dictionary<eSpawnArea, SpawnArea>()},
            {eBattleZone.BattleZone2, new Dictionary<eSpawnArea, SpawnArea>()},
            {eBattleZone.BattleZone3, new Dictionary<eSpawnArea, SpawnArea>()},
            {eBattleZone.BattleZone4, new Dictionary<eSpawnArea, SpawnArea>()},
        };

        for (int i = 0; i < BattleZones.Count; i++)
        {
            eBattleZone zoneType = (eBattleZone)i;
            BattleZone battleZone = BattleZones[i];
            createSpawnArea(zoneType, eSpawnArea.Prob, battleZone.ProbArea);
            createSpawnArea(zoneType, eSpawnArea.FrontTroop, battleZone.TroopFrontArea);
            createSpawnArea(zoneType, eSpawnArea.Wreck, battleZone.WreckArea);
            createSpawnArea(zoneType, eSpawnArea.BehindTroop, battleZone.TroopBehindArea);
        }
    }

    public SpawnArea GetSpawnArea(eBattleZone zoneType, eSpawnArea wreckType)
    {
        // Both lookups use the indexer, so asking for a kind that was skipped because its
        // transform was null throws KeyNotFoundException.
        Dictionary<eSpawnArea, SpawnArea> WreckParticularAreaDic = SpawnAreaDic[zoneType];
        SpawnArea spawnArea = WreckParticularAreaDic[wreckType];

        return spawnArea;
    }

    public Vector3 GetSpawnPosition(eBattleZone zoneType, eSpawnArea wreckType)
    {
        Dictionary<eSpawnArea, SpawnArea> WreckParticularAreaDic = SpawnAreaDic[zoneType];
        SpawnArea spawnArea = WreckParticularAreaDic[wreckType];

        float spawnY = GameHost.BattleMapGenerator.MapLocalPosY;

        // The spawn goes at the area's center x, with its y shifted by the map's local y.
        Vector3 pos = new Vector3(spawnArea.Center, spawnArea.PosY + spawnY, 0f);
        return pos;
    }

    // Private
    private void createSpawnArea(eBattleZone zoneType, eSpawnArea wreckType, Transform areaTrans)
    {
        // A missing transform is skipped, so no entry is stored for that kind.
        if (areaTrans == null)
            return;

        SpriteRenderer sprRender = areaTrans.GetComponent<SpriteRenderer>();
        Vector3 pos = areaTrans.position;
        
        // The start is the sprite's x minus its full drawn width. For example, x 10 with width 4
        // gives start 6 and center 10. The area transform must have a SpriteRenderer.
        float xStart = pos.x - sprRender.size.x;
        float xCenter = pos.x;
        float yPos = pos.y;
        
        Dictionary<eSpawnArea, SpawnArea> WreckParticularAreaDic = SpawnAreaDic[zoneType];
        WreckParticularAreaDic.Add(wreckType, new SpawnArea(xStart, xCenter, yPos));
    }
}
