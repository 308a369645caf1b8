/*
 * Persists the ActiveCreatorUpgrade flag, and when a save lacks it, derives the flag from the
 * lobby's CreatorUpgrade level.
 */
using System;
using System.Collections.Generic;
using static UserProperty;

public class SaveLoad_Ver_0_004 : ISaveLoadByVersion
{
    public SaveLoad_Ver_0_004()
    {
    }

    public void Save(Dictionary<eDataKey, object> wholeSaveData)
    {
        wholeSaveData.Add(eDataKey.Lobby_ActiveCreatorUpgrade, ActiveCreatorUpgrade);
    }

    public void Load(Dictionary<string, object> wholeLoadData)
    {
        loadActiveCreatorUpgrade(wholeLoadData);
    }

    private static void loadActiveCreatorUpgrade(Dictionary<string, object> dataDic)
    {
        string activeCreatorUpgradeKey = eDataKey.Lobby_ActiveCreatorUpgrade.ToString();
        // The fallback reads LobbyFuncLevel, so it relies on that dictionary already holding
        // loaded values, as loadLobby in SaveLoad_Ver_0_001 sets them. For example, a level of 2
        // yields true and 0 yields false.
        if (dataDic.ContainsKey(activeCreatorUpgradeKey))
        {
            bool activeCreatorUpgrade = Convert.ToBoolean(dataDic[activeCreatorUpgradeKey]);
            ActiveCreatorUpgrade = activeCreatorUpgrade;
        }
        else if (LobbyFuncLevel[eLobbyStatus.CreatorUpgrade].Value > 0)
        {
            ActiveCreatorUpgrade = true;
        }
        else
        {
            ActiveCreatorUpgrade = false;
        }
    }
}
