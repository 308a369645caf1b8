/*
 * Bursts every troop that the generator finds in an x range, one after another, on this object's
 * coroutines, so a stage change can cancel all pending bursts at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TroopCoroutineProxy : MonoBehaviour
{
    private BattleTroopGenerator troopGenerator;

    public void Initialize()
    {
        this.troopGenerator = GameHost.BattleTroopGenerator;
    }

    public void ListenToStageChangeEvent()
    {
        // for bug reason
        StopAllCoroutines();
    }

    public void BurstTroopInRangeByDelayTime(RangeXInfo rangeInfo)
    {
        StartCoroutine(this.burstTroopInRangeByDelayTime(rangeInfo));
    }
    private IEnumerator burstTroopInRangeByDelayTime(RangeXInfo rangeInfo)
    {
        List<Troop> findTroops = this.troopGenerator.GetTroopsInRange(rangeInfo);
        if (findTroops.Count == 0) yield break;

        float burstTime = 0.0f;
        foreach (Troop single in findTroops)
        {
            // The first troop bursts at once, and each later one waits a fresh random 0 to 1.5
            // seconds; three troops could burst at 0, 0.8 and 2.0 seconds.
            yield return new WaitForSeconds(burstTime);
            single.Burst();
            burstTime = Random.Range(0.0f, 1.5f);
        }
    }
}
