/*
 * Keeps three pools of spawn templates and hands out random picks from one of them for a given
 * wreck count. InitializeElement calls each template's Initialize across all three pools.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임에서 몰려오는 까불이들에 대한 데이터베이스
/// </summary>
public class SpawnTemplateElements : ScriptableObject {
    [SerializeField]
    private SpawnTemplate[] troopLargeZoneTemplates;

    [Space(10)]
    [SerializeField]
    private SpawnTemplate[] troopSmallZoneTemplates;

    [Space(10)]
    [SerializeField]
    private SpawnTemplate[] probZoneTemplates;

    public SpawnTemplate[] TroopLargeZoneTemplates => troopLargeZoneTemplates;
    public SpawnTemplate[] TroopSmallZoneTemplates => troopSmallZoneTemplates;
    public SpawnTemplate[] ProbZoneTemplates => probZoneTemplates;

    public void InitializeElement() {

        foreach (SpawnTemplate template in troopLargeZoneTemplates) {
            template.Initialize();
        }

        foreach (SpawnTemplate template in troopSmallZoneTemplates) {
            template.Initialize();
        }

        foreach (SpawnTemplate template in probZoneTemplates) {
            template.Initialize();
        }
    }

    public List<SpawnTemplate> FindTemplateByWreckCount(eSpawnArea where, int wreckCount) {
        switch (where) {
            case eSpawnArea.None:
                return findTemplates(probZoneTemplates, wreckCount);
            case eSpawnArea.FrontTroop:
                return findTemplates(troopLargeZoneTemplates, wreckCount);
            case eSpawnArea.BehindTroop:
                // Before the fly troop stage, BehindTroop asks for one template fewer, so
                // wreckCount 3 yields 2. A wreckCount of 0 here gives -1, and the List constructor
                // throws on a negative capacity.
                if (UserProperty.CurrentStage.Value >= GameHost.BattleTroopGenerator.FLY_TROOP_APPEAR_STAGE_NUM) {
                    return findTemplates(troopSmallZoneTemplates, wreckCount);
                }

                return findTemplates(troopSmallZoneTemplates, wreckCount - 1);
        }

        // Any area not listed, including undefined enum values, returns an empty list.
        return new List<SpawnTemplate>(0);
    }

    private List<SpawnTemplate> findTemplates(SpawnTemplate[] sourceTemplate, int wreckCount) {
        List<SpawnTemplate> list = new List<SpawnTemplate>(wreckCount);

        for (int i = 0; i < wreckCount; i++) {
            // Picks with replacement, so duplicates are possible: with 4 templates and wreckCount
            // 3, each of three indexes is drawn from 0 to 3. An empty pool makes the indexing
            // throw once wreckCount is above 0.
            int index = Random.Range(0, sourceTemplate.Length);

            SpawnTemplate temp = sourceTemplate[index];

            list.Add(temp);
        }

        return list;
    }
}
