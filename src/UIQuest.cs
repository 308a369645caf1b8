/*
 * Creates one quest row per eQuest value from a template. Rows whose quest is not in the meat
 * reward set are marked as candy rewards before they are initialized. ReloadInfo shows rows whose
 * unlock level is at or below the account level and hides the rest. It plays an emphasis effect
 * when any row becomes newly visible, and it reruns whenever the account level window closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIQuest
{
    public Dictionary<eQuest, UIQuestItem> ItemDic = new Dictionary<eQuest, UIQuestItem>();

    public void Initialize()
    {
        var element = GameHost.Bind.Lobby.QuestItem;

        foreach (eQuest q in Enum.GetValues(typeof(eQuest)))
        {
            var go = GameObjectCreator.MakeBro(element.gameObject);
            var _item = go.GetComponent<UIQuestItem>();

            ItemDic.Add(q, _item);
        }

        var candyQuest = GameHost.GameDB.MeatRewardQuest;

        foreach (var pair in ItemDic)
        {
            // IsCandy must be set before Initialize, which reads it to pick the meat icon and
            // color.
            pair.Value.IsCandy = !candyQuest.Contains(pair.Key);
            pair.Value.Initialize(pair.Key);
        }

        element.gameObject.SetActive(false);

        UILevelAccountWindow.OnCloseWindow.Subscribe(ReloadInfo);

        ReloadInfo();
    }

    public void ReloadInfo()
    {
        var account = UserProperty.AccountLevel.Value;
        var questActiveDic = GameHost.GameDB.QuestActiveDic;

        bool isEmphasis = false;
        foreach (var pair in ItemDic)
        {
            // questActiveDic needs an entry for every eQuest; otherwise the indexer throws
            // KeyNotFoundException.
            if (account >= questActiveDic[pair.Key])
            {
                // A row that was hidden before this pass counts as newly unlocked and gets its
                // emphasis marker.
                if (!pair.Value.gameObject.activeSelf)
                {
                    pair.Value.EmphasisObj.SetActive(true);
                    isEmphasis = true;
                }
                
                pair.Value.gameObject.SetActive(true);
                pair.Value.IsActiveQuest = true;
                pair.Value.ReloadInfo();
            }
            else
            {
                pair.Value.IsActiveQuest = false;
                pair.Value.gameObject.SetActive(false);
            }
        }

        if (isEmphasis)
            GameHost.Bind.Lobby.QuestEmphasis.Play();
    }
}
