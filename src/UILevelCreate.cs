/*
 * Builds the lobby create-function list. It copies the candy item for six listed types, adds the
 * scene's CreatorUpgrade and OverClock items, and initializes each one. ReloadInfo shows a row
 * only once the account level reaches its value in CreateFuncActiveDic. A static broadcaster sends
 * create level-up events by type.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILevelCreate
{
    public Dictionary<eLobbyStatus, UILevelCreateItem> ItemDic = new Dictionary<eLobbyStatus, UILevelCreateItem>();

    private static Broadcaster<eLobbyStatus>.MIC onLevelUpCreateMic = new Broadcaster<eLobbyStatus>.MIC();
    public static Broadcaster<eLobbyStatus> OnLevelUpCreateBroadcaster { get { return onLevelUpCreateMic.Broadcaster; } }

    public void Initialize()
    {
        UILevelCreateItem origin = GameHost.Bind.Lobby.LevelCreateItemCandy;

        List<eLobbyStatus> types = new List<eLobbyStatus>()
        {
            eLobbyStatus.Space,
            eLobbyStatus.CreatorTime,
            eLobbyStatus.CreatorMaxCount,
            eLobbyStatus.AutoCreate,
            eLobbyStatus.AutoUnion,
            eLobbyStatus.UnionUpgradeChance,
        };

        // Looping over the enum puts the copies in enum declaration order; types not in the list
        // are skipped here.
        foreach (eLobbyStatus type in System.Enum.GetValues(typeof(eLobbyStatus)))
        {
            if (types.Contains(type) == false) continue;        // 예외타입
            GameObject go = GameObjectCreator.MakeBro(origin.gameObject);
            UILevelCreateItem item = go.GetComponent<UILevelCreateItem>();
            ItemDic.Add(type, item);
        }

        //예외타입도 처리
        UILevelCreateItem creatorUpgrade = GameHost.Bind.Lobby.LevelCreateItemCreatorUpgrade;
        UILevelCreateItem overClock = GameHost.Bind.Lobby.LevelCreateItemOverclock;

        // CreatorUpgrade is placed at sibling index 7 and OverClock last, whatever the enum order.
        creatorUpgrade.transform.SetSiblingIndex(7);
        overClock.transform.SetAsLastSibling();

        ItemDic.Add(eLobbyStatus.CreatorUpgrade, creatorUpgrade);
        ItemDic.Add(eLobbyStatus.OverClock, overClock);

        foreach (var entry in ItemDic)
        {
            // SetItemType comes first because the calls after it read the type. IsCandy is set
            // before the ReloadInfo call at the end.
            entry.Value.SetItemType(entry.Key);
            entry.Value.InitializeStrings();
            entry.Value.InitializeButton();
            entry.Value.IsCandy = true;
        }

        origin.gameObject.SetActive(false);
        ReloadInfo();
    }

    public void ReloadInfo()
    {
        var activeList = GameHost.GameDB.CreateFuncActiveDic;
        int accLv = UserProperty.AccountLevel.Value;

        foreach (var entry in ItemDic)
        {
            // Indexes the dictionary directly, so a type with no entry in CreateFuncActiveDic
            // throws KeyNotFoundException.
            if (accLv >= activeList[entry.Key]) {
                entry.Value.gameObject.SetActive(true);
                entry.Value.ReloadInfo();
            }
            else
            {
                entry.Value.gameObject.SetActive(false);
            }
        }
    }

    public void RequestSayLevelUp(eLobbyStatus type)
    {
        // Forwards the type to the static mic, so every listener on OnLevelUpCreateBroadcaster
        // receives it.
        onLevelUpCreateMic.Say(type);
    }
}
