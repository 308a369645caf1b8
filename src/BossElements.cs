/*
 * Loads the serialized boss list into a caller's dictionary keyed by SubId, after removing
 * duplicates and sorting by SubId.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BossElements : ScriptableObject
{
    [System.Serializable]
    public class BossSet
    {
        public int SubId;
        public GameObject MapPrefab;
    }

    [SerializeField] private BossSet[] bossSets;

    public BossSet[] BossSets
    {
        get { return bossSets; }
    }

    public void InitializeElement(Dictionary<int, GameObject> bossDic)
    {
        // Deduplication keeps the first set for each SubId in array order. The trimmed, sorted
        // array then replaces bossSets.
        distinctByID();
        sortByID();
        elementToGameDB(bossDic);
    }

    private void sortByID()
    {
        bossSets = bossSets.OrderBy(set => set.SubId).ToArray();
    }

    private void distinctByID()
    {
        bossSets = bossSets.GroupBy(set => set.SubId).Select(set => set.First()).ToArray();
    }

    private void elementToGameDB(Dictionary<int, GameObject> bossDic)
    {
        for (int i = 0; i < bossSets.Length; i++)
        {
            BossSet set = bossSets[i];
            // Add throws if bossDic already holds this SubId, so the dictionary must not contain
            // any of these keys beforehand.
            bossDic.Add(set.SubId, set.MapPrefab);
        }
    }
}
