/*
 * Saves the boss reward pay record, and on load copies every stored stage entry back into that
 * same static record.
 */
using System;
using System.Collections.Generic;

public class SaveLoad_Ver_0_010 : ISaveLoadByVersion {
    public void Save(Dictionary<UserProperty.eDataKey, object> wholeSaveData) {
        wholeSaveData.Add(UserProperty.eDataKey.Property_BossRewardPayRecord, UserProperty.BossRewardPayRecord);
    }

    public void Load(Dictionary<string, object> wholeLoadData) {
        var dataKey = UserProperty.eDataKey.Property_BossRewardPayRecord.ToString();
        if (wholeLoadData.ContainsKey(dataKey) == false) {
            return;
        }

        // The record comes back as a string-keyed dictionary; any other type makes this cast
        // throw.
        var recordObj = (Dictionary<string, object>)wholeLoadData[dataKey];
        foreach (var pair in recordObj) {
            int stage = Convert.ToInt32(pair.Key);
            bool isPaid = Convert.ToBoolean(pair.Value);
            // For example, key "3" with value true sets stage 3 to paid; stages absent from the
            // save keep their entries, and a missing key changes nothing.
            UserProperty.BossRewardPayRecord[stage] = isPaid;
        }
    }
}
