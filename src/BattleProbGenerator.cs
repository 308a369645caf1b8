/*
 * Spawns the stage's Prob objects across the battle zones and keeps track of them for position
 * queries and teardown. Initialize must run first, because it creates both lists and caches the
 * parent transform, the spawn zones and the template set. PrepareProbs takes the spawn templates
 * that match the current stage's wreck count, treats each template's list index as a battle zone,
 * and instantiates one Prob per spawn unit with a randomly picked ID. ListenToStageChangeEvent
 * destroys everything held in both lists before preparing again, and ClosestProbs and
 * FindProbInRange read GenerateProbs by world X position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
 * 전투 포지션 가변에 따른 적 프로브 생성기.
 */
public class BattleProbGenerator
{
    /// <summary>
    /// Holds every Prob created by PrepareProbs until destroyWholeProb clears it on stage change.
    /// </summary>
    public List<Prob> GenerateProbs;
    /// <summary>
    /// Nothing here adds to this list, but its entries are destroyed and the list is cleared
    /// together with GenerateProbs on stage change.
    /// </summary>
    public List<Prob> ReserveDestroyProbs;

    public Prob[] ClosestProbs
    {
        get
        {
            // Builds a new array on each access, sorted by ascending world X so index 0 is the
            // leftmost; destroyed probs are not filtered out.
            return GenerateProbs.OrderBy(prob => prob.transform.position.x).ToArray();
        }
    }

    private Transform probParent;
    private WreckSpawnZones wreckSpawnZones;
    private SpawnTemplateElements spawnElements;

    /// <summary>
    /// Until this runs the lists are null, so PrepareProbs and the queries would throw.
    /// </summary>
    public void Initialize()
    {
        GenerateProbs = new List<Prob>();
        ReserveDestroyProbs = new List<Prob>();
        probParent = GameHost.Bind.Battle.ProbsParent;
        wreckSpawnZones = App.Instance.MapElements.WreckSpawnZones;
        spawnElements = App.Instance.SpawnElements;
    }

    public void PrepareProbs()
    {
        long curStageNum = UserProperty.CurrentStage.Value;
        // Each returned template is later mapped to a zone by its index, so template i places its
        // units in battle zone i.
        List<SpawnTemplate> spawnTemplates = spawnElements.FindTemplateByWreckCount(eSpawnArea.Prob, GameHost.CurStageWreckNum);

        for(int i = 0; i < spawnTemplates.Count; ++ i)
        {
            SpawnTemplate spawnTemplate = spawnTemplates[i];
            List<SpawnUnit> spawnUnits = spawnTemplate.CreateRandomOrderSpawnUnits(curStageNum, eSpawnArea.Prob);
            
            for(int j = 0; j < spawnUnits.Count; ++ j)
            {
                // The template index is cast directly to eBattleZone, so the template order must
                // match the zone enum order.
                SpawnArea spawnArea = wreckSpawnZones.GetSpawnArea((eBattleZone)i, eSpawnArea.Prob);
                SpawnUnit spawnUnit = spawnUnits[j];
                Prob createdProb = createProb(spawnUnit, spawnArea);

                GenerateProbs.Add(createdProb);
            }
        }
    }

    /// <summary>
    /// spawnUnit의 위치값에 따라 prob을 생성합니다.
    /// </summary>
    /// <param name="spawnUnit">Origin position from spawn template.</param>
    /// <param name="spawnArea">Battle zone area.</param>
    private Prob createProb(SpawnUnit spawnUnit, SpawnArea spawnArea)
    {
        // The ID list is fetched again for every prob, and each prob gets an ID picked uniformly
        // from it.
        int[] currentProbIDs = IDFinder.FindCurrentStageProbIDs();
        int randomIndex = Random.Range(0, currentProbIDs.Length);
        int probID = currentProbIDs[randomIndex];
        GameObject prefab = GameHost.GameDB.ProbDic[probID];
        // Created at the origin under probParent; the real position comes from InitializeTransform
        // below, which runs after Initialize.
        Prob prob = GameObjectCreator.Instantiate<Prob>(prefab, Vector3.zero, probParent);

        prob.Initialize();
        prob.InitializeTransform(spawnUnit, spawnArea);

        return prob;
    }

    public void ListenToStageChangeEvent()
    {
        // Teardown must come first: destroyWholeProb clears GenerateProbs, so without it the list
        // would hold old and new probs together.
        destroyWholeProb();
        PrepareProbs();
    }

    public Prob[] FindProbInRange(float startX, float endX)
    {
        // Both ends are inclusive and destroyed probs are skipped; for example, with startX 0 and
        // endX 10, probs at x = -1, 0, 10 and 11 give the ones at 0 and 10.
        Prob[] result = GenerateProbs.Where(prob => { return startX <= prob.transform.position.x && prob.transform.position.x <= endX && prob.IsDestroyed == false; }).ToArray();

        if (result.Length == 0)
        {
            // Returns null rather than an empty array, so callers must check for null.
            return null;
        }
        else
        {
            return result;
        }
    }

    private void destroyWholeProb()
    {
        for(int i = 0; i < ReserveDestroyProbs.Count; ++ i)
        {
            Prob prob = ReserveDestroyProbs[i];

            prob.DestroyObject();
        }

        for (int i = 0; i < GenerateProbs.Count; ++i)
        {
            Prob prob = GenerateProbs[i];

            prob.DestroyObject();
        }

        GenerateProbs.Clear();
        ReserveDestroyProbs.Clear();
    }
}
