/*
 * Saves the purchased growth package collection under its enum key, and on load adds each stored
 * element back into that same static collection as a string. Load looks entries up by the enum's
 * name, and a missing key leaves the collection untouched.
 */
using System;
using System.Collections.Generic;

public class SaveLoad_Ver_0_006 : ISaveLoadByVersion {
    public void Save(Dictionary<UserProperty.eDataKey, object> wholeSaveData) {
        wholeSaveData.Add(UserProperty.eDataKey.Property_PurchasedGrowthPackage, UserProperty.PurchasedGrowthPackages);
    }

    public void Load(Dictionary<string, object> wholeLoadData) {
        loadPurchaseGrowthPackages(wholeLoadData);
    }

    // 다른 로직들처럼 처리할 수 있도록 static으로 제공합니다.
    static void loadPurchaseGrowthPackages(Dictionary<string, object> dataDic) {
        if (dataDic.ContainsKey(UserProperty.eDataKey.Property_PurchasedGrowthPackage.ToString())) {
            // The stored value must be a List<object>; any other type makes this cast throw.
            List<object> objList = (List<object>)dataDic[UserProperty.eDataKey.Property_PurchasedGrowthPackage.ToString()];

            for (int index = 0; index < objList.Count; index++) {
                string revision = Convert.ToString(objList[index]);
                UserProperty.PurchasedGrowthPackages.Add(revision);
            }
        } 
    }
}
