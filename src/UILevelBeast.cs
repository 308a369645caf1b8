/*
 * Builds the beast level list by making one tab per beast id ending in 0, paired with the mutant
 * id one higher. Tabs are copies of the lobby's tab object made with MakeBro, and each card is
 * registered by id in ItemDic. ReloadInfo first toggles tab visibility by level, then refreshes
 * every card.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILevelBeast
{
    public Dictionary<int, UILevelBeastItem> ItemDic = new Dictionary<int, UILevelBeastItem>();         // 도감 ID, UI카드
    public List<UILevelBeastTab> TabList = new List<UILevelBeastTab>();

    public void Initialize()
    {
        GameData DB = GameHost.GameDB;

        UILevelBeastTab origin = GameHost.Bind.Lobby.LevelBeastTab;

        foreach (int id in DB.BeastDic.Keys)
        {
            // Only ids ending in 0 start a pair; for example, 1230 gives normal 1230 and mutant
            // 1231.
            if (id % 10 != 0) continue;

            int idN = id;
            int idM = id + 1;

            GameObject go = GameObjectCreator.MakeBro(origin.gameObject);
            UILevelBeastTab tab = go.GetComponent<UILevelBeastTab>();

            // Initialize creates ItemMutant, so it must run before the ids are assigned.
            tab.Initialize();
            tab.NormalID = idN;
            tab.MutantID = idM;

            tab.ItemNormal.ID = idN;
            tab.ItemMutant.ID = idM;

            tab.ItemNormal.SetIcon(idN);
            tab.ItemMutant.SetIcon(idM);

            TabList.Add(tab);

            // Dictionary.Add throws if an id is already present.
            ItemDic.Add(idN, tab.ItemNormal);
            ItemDic.Add(idM, tab.ItemMutant);
        }
        foreach (KeyValuePair<int, UILevelBeastItem> entry in ItemDic)
        {
            entry.Value.ID = entry.Key;
            entry.Value.InitializeButton();
            entry.Value.SetMutantChance();
        }

        // The original tab is hidden once its copies exist, so only the copies show.
        origin.gameObject.SetActive(false);
    }

    public void ReloadInfo()
    {
        foreach (var tab in TabList)
        {
            tab.ReloadInfo();
        }

        foreach (KeyValuePair<int, UILevelBeastItem> entry in ItemDic)
        {
            entry.Value.ReloadInfo();
        }
    }
}
