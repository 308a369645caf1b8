/*
 * Persists whether the creator-selector tutorial is cleared. Save stores the static flag under its
 * enum key, and Load looks it up by the key's name and converts it with Convert.ToBoolean.
 */
using System;
using System.Collections.Generic;

public class SaveLoad_Ver_0_007 : ISaveLoadByVersion {
    public void Save(Dictionary<UserProperty.eDataKey, object> wholeSaveData) {
        wholeSaveData.Add(UserProperty.eDataKey.Property_IsClearedTutorialCreatorSelector, UserProperty.IsClearedTutorialCreatorSelector);
    }

    public void Load(Dictionary<string, object> wholeLoadData) {
        loadTutorialCleared(wholeLoadData);
    }

    static void loadTutorialCleared(Dictionary<string, object> dataDic) {
        if (dataDic.ContainsKey(UserProperty.eDataKey.Property_IsClearedTutorialCreatorSelector.ToString())) {
            object obj = dataDic[UserProperty.eDataKey.Property_IsClearedTutorialCreatorSelector.ToString()];
            bool cleared = Convert.ToBoolean(obj);
            UserProperty.IsClearedTutorialCreatorSelector = cleared;
        } else {
            // A save without this key resets the flag to false rather than keeping whatever value
            // it already had.
            UserProperty.IsClearedTutorialCreatorSelector = false;

        }
    }
}
