/*
 * Builds the beast book from the database's beast ID list, making one element from the lobby
 * template per pair of IDs, then sets up every item and reward and refreshes them from user
 * progress. Initialize must run once before ReloadInfo; both dictionaries are keyed by beast ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIBookBeast
{
    public Dictionary<int, UIBookBeastItem> ItemDic = new Dictionary<int, UIBookBeastItem>();
    public Dictionary<int, UIBookBeastReward> RewardButtonDic = new Dictionary<int, UIBookBeastReward>();

    public void Initialize()
    {
        var basis = GameHost.Bind.Lobby.BookBeastElement;
        var keyList = GameHost.GameDB.BeastKeyIDList;
        for (var key = 0; key < keyList.Count; key++)
        {
            var beastID = keyList[key];
            // IDs ending in 1 are skipped because each element also takes the next ID: for 1000010
            // the left item is 1000010, the right is 1000011 and the reward is keyed 1000010.
            if (beastID % 10 == 1)
                continue;

            var first = GameObjectCreator.MakeBro(basis.gameObject);
            var button = first.GetComponent<UIBookBeastElement>();
            button.Initialize();
            ItemDic.Add(beastID, button.ItemLeft);
            ItemDic.Add(beastID + 1, button.ItemRight);
            RewardButtonDic.Add(beastID, button.Reward);
        }

        foreach (var element in ItemDic)
        {
            element.Value.Initialize(element.Key);
        }

        foreach (var element in RewardButtonDic)
        {
            element.Value.Initialize(element.Key);
        }

        // Dictionary order is not fixed, so the keys are sorted and ChangeMaster runs in ascending
        // ID order.
        var rewardKeyList = new List<int>(RewardButtonDic.Keys);
        rewardKeyList.Sort((k1, k2) => k1.CompareTo(k2));
        for (var rewardKey = 0; rewardKey < rewardKeyList.Count; rewardKey++)
        {
            var beastID = rewardKeyList[rewardKey];
            RewardButtonDic[beastID].ChangeMaster();
        }

        basis.gameObject.SetActive(false);

        ReloadInfo();
    }

    public void ReloadInfo()
    {
        foreach (var element in ItemDic)
            element.Value.ReloadInfo(element.Key);

        foreach (var element in RewardButtonDic)
            element.Value.ReloadInfo(element.Key);
    }
}
