/*
 * Saves the IsStartCook flag under Equip_IsStartCook and loads it back, setting it to false when
 * the key is absent.
 */
using System;
using System.Collections.Generic;
using static UserProperty;

public class SaveLoad_Ver_0_002 : ISaveLoadByVersion
{
    public SaveLoad_Ver_0_002()
    {
    }

    public void Save(Dictionary<eDataKey, object> wholeSaveData)
    {
        //제작 시작 여부
        wholeSaveData.Add(eDataKey.Equip_IsStartCook, IsStartCook);
    }

    public void Load(Dictionary<string, object> wholeLoadData)
    {
        loadEquip(wholeLoadData);
    }

    private static void loadEquip(Dictionary<string, object> dataDic)
    {
        string isStartCookKey = eDataKey.Equip_IsStartCook.ToString();
        // Unlike the optional flags in SaveLoad_Ver_0_001, a missing key here resets the value to
        // false instead of leaving it unchanged.
        if (dataDic.ContainsKey(isStartCookKey))
        {
            bool isStartCook = Convert.ToBoolean(dataDic[isStartCookKey]);
            IsStartCook = isStartCook;
        }
        else
        {
            IsStartCook = false;
        }
    }
}
