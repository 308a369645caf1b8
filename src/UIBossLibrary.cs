/*
 * Builds the boss library list. For each boss id in the game database's key list, it clones the
 * template element and stores both the item and its reward button under that id. Items and buttons
 * are then initialized in a second pass, the template is hidden, and every item refreshes its
 * cleared state. ReloadInfo refreshes the existing items without rebuilding them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBossLibrary
{
    public Dictionary<int, UIBossLibraryItem> ItemDic = new Dictionary<int, UIBossLibraryItem>();
    public Dictionary<int, UIBookBossReward> RewardButtonDic = new Dictionary<int, UIBookBossReward>();

    public void Initialize()
    {
        var camera = GameHost.Bind.Lobby.BossLibraryCamera;
        camera.Initialize();

        var element = GameHost.Bind.Lobby.BossLibraryElement;

        var checkSumBossList = GameHost.GameDB.BossKeyIDList;
        // Dictionary.Add throws on a repeated id, so the key list must hold unique ids.
        for(int i = 0; i < checkSumBossList.Count; i++)
        {
            var id = checkSumBossList[i];
            var go = GameObjectCreator.MakeBro(element.gameObject);
            var _item = go.GetComponent<UIBossLibraryItem>();

            ItemDic.Add(id, _item);
            RewardButtonDic.Add(id, _item.BossReward);
        }

        foreach(var pair in ItemDic)
        {
            pair.Value.Initialize(pair.Key);
        }

        foreach(var pair in RewardButtonDic)
        {
            pair.Value.Initialize(pair.Key);
        }

        element.gameObject.SetActive(false);

        ReloadInfo();
    }
	
	public void ReloadInfo()
    {
        foreach(var pair in ItemDic)
        {
            pair.Value.ReloadInfo(pair.Key);
        }
    }
}
