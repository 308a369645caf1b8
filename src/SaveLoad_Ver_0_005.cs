/*
 * Saves ClearAllStage under Property_ClearAllStage and restores it, falling back to
 * DEFAULT_CLEAR_ALL_STAGE when the key is absent.
 */
using System;
using System.Collections.Generic;
using static UserProperty;

public class SaveLoad_Ver_0_005 : ISaveLoadByVersion
{
    /// <summary>
    /// Value given to ClearAllStage when the save has no Property_ClearAllStage entry.
    /// </summary>
    readonly int DEFAULT_CLEAR_ALL_STAGE = -1;

    public SaveLoad_Ver_0_005()
    {
    }

    public void Save(Dictionary<eDataKey, object> wholeSaveData)
    {
        wholeSaveData.Add(eDataKey.Property_ClearAllStage, ClearAllStage);
    }

    public void Load(Dictionary<string, object> wholeLoadData)
    {
        loadClearAllStageInfo(wholeLoadData);
    }

    private void loadClearAllStageInfo(Dictionary<string, object> dataDic)
    {
        string activeCreatorUpgradeKey = eDataKey.Property_ClearAllStage.ToString();
        // activeCreatorUpgradeKey holds the name of Property_ClearAllStage, and the stored value
        // may be any type that Convert.ToInt32 accepts.
        if (dataDic.ContainsKey(activeCreatorUpgradeKey))
        {
            object dataValue = dataDic[activeCreatorUpgradeKey];

            int clearAllStage = Convert.ToInt32(dataValue);
            ClearAllStage = clearAllStage;
        }
        else
        {
            ClearAllStage = DEFAULT_CLEAR_ALL_STAGE;
        }
    }
}
