/*
 * Saves the time-attack elapsed time and restores it as a float through Convert.ToSingle.
 */
using System;
using System.Collections.Generic;

public class SaveLoad_Ver_0_009 : ISaveLoadByVersion {
    public void Save(Dictionary<UserProperty.eDataKey, object> wholeSaveData) {
        wholeSaveData.Add(UserProperty.eDataKey.Time_TimeAttackElapsedTime, UserProperty.TimeAttackElapsedTime);
    }

    public void Load(Dictionary<string, object> wholeLoadData) {
        var dataKey = UserProperty.eDataKey.Time_TimeAttackElapsedTime.ToString();
        if (wholeLoadData.ContainsKey(dataKey) == false) {
            // A save without the key sets the time to -1 instead of leaving its previous value.
            UserProperty.TimeAttackElapsedTime = -1f;
            return;
        }

        UserProperty.TimeAttackElapsedTime = Convert.ToSingle(wholeLoadData[dataKey]);
    }
}
