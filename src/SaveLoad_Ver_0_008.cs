/*
 * Saves and restores the Event_EggMeat_181214 flag by the same pattern: it is stored under its
 * enum key, read back by the key's name and converted to bool.
 */
using System;
using System.Collections.Generic;

public class SaveLoad_Ver_0_008 : ISaveLoadByVersion {
    public void Save(Dictionary<UserProperty.eDataKey, object> wholeSaveData) {
        wholeSaveData.Add(UserProperty.eDataKey.Event_EggMeat_181214, UserProperty.Event_EggMeat_181214);
    }

    public void Load(Dictionary<string, object> wholeLoadData) {
        loadEvent(wholeLoadData);
    }

    static void loadEvent(Dictionary<string, object> dataDic) {
        if (dataDic.ContainsKey(UserProperty.eDataKey.Event_EggMeat_181214.ToString())) {
            object obj = dataDic[UserProperty.eDataKey.Event_EggMeat_181214.ToString()];
            bool cleared = Convert.ToBoolean(obj);
            UserProperty.Event_EggMeat_181214 = cleared;
        } else {
            // A save without the key resets the flag to false instead of keeping its current
            // value.
            UserProperty.Event_EggMeat_181214 = false;

        }
    }
}
