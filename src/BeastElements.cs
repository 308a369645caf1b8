/*
 * Asset that maps integer beast IDs to prefabs and icon sprites. InitializeElement builds lookup
 * dictionaries and a sorted ID list from the serialized arrays, and the getters read those
 * dictionaries, so they work only after it has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeastElements : ScriptableObject
{
    [System.Serializable]
    public class BeastSet
    {
        public int ID;
        public GameObject Prefab;
    }

    [System.Serializable]
    public class BeastIconSet
    {
        public int ID;
        public Sprite Icon;
    }

    public BeastSet[] Beasts
    {
        get { return beasts; }
    }

    public Material LobbyMaterial
    {
        get { return lobbyMaterial; }
    }

    public List<BeastIconSet> BeastIconList
    {
        get { return beastIconList; }
    }

    [SerializeField] private BeastSet[] beasts;

    [Space(10)]
    [SerializeField] private Material lobbyMaterial;
    [SerializeField] private List<BeastIconSet> beastIconList;

    private Dictionary<int, GameObject> beastDic;
    private Dictionary<int, Sprite> lobbyBeastIconSpriteDic;
    /// <summary>
    /// Every ID from beasts in ascending order, filled by InitializeElement; it stays null until
    /// that call.
    /// </summary>
    public List<int> KeyIDList { get; private set; }

    public GameObject GetLobbyPrefab(int id)
    {
        // Throws KeyNotFoundException for an ID not present in beasts. GetBattlePrefab reads the
        // same dictionary, so both return the same prefab for an ID.
        return beastDic[id];
    }

    public Sprite GetLobbyBeastIconSprite(int id)
    {
        return lobbyBeastIconSpriteDic[id];
    }

    public GameObject GetBattlePrefab(int id)
    {
        return beastDic[id];
    }

    public void InitializeElement()
    {
        beastDic = new Dictionary<int, GameObject>();
        KeyIDList = new List<int>();

        // Dictionary.Add throws on a repeated key, so each beast ID must be unique. The same holds
        // for the icon IDs added below.
        foreach (var element in beasts)
        {
            beastDic.Add(element.ID, element.Prefab);

            KeyIDList.Add(element.ID);
        }

        KeyIDList.Sort((k1, k2) =>
        {
            return k1.CompareTo(k2);
        });

        lobbyBeastIconSpriteDic = new Dictionary<int, Sprite>();
        BeastIconList.ForEach(set =>
        {
            lobbyBeastIconSpriteDic.Add(set.ID, set.Icon);
        });
    }

    /// <summary>
    /// Depth-first search below target for a transform named partName. It returns the first match
    /// or null, and target itself is skipped.
    /// </summary>
    private GameObject GetPartSpriteObj(Transform target, string partName)
    {
        Transform[] child = target.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < child.Length; i++)
        {
            if (target == child[i])
                continue;

            if (child[i].name == partName)
                return child[i].gameObject;

            GameObject partObj = GetPartSpriteObj(child[i], partName);

            if (partObj != null)
                return partObj;
        }

        return null;
    }
}
