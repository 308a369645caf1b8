/*
 * Saves BuyGoodsCountMeatEgg and BuyGoodsCountMeatGold and restores them, with a fixed fallback
 * for each when its key is missing.
 */
using System;
using System.Collections.Generic;
using static UserProperty;

public class SaveLoad_Ver_0_003 : ISaveLoadByVersion
{
    public SaveLoad_Ver_0_003()
    {
    }

    public void Save(Dictionary<eDataKey, object> wholeSaveData)
    {
        wholeSaveData.Add(eDataKey.Property_BuyGoodsCountMeatEgg, BuyGoodsCountMeatEgg);
        wholeSaveData.Add(eDataKey.Property_BuyGoodsCountMeatGold, BuyGoodsCountMeatGold);
    }

    public void Load(Dictionary<string, object> wholeLoadData)
    {
        loadBuyCount(wholeLoadData);
    }

    private static void loadBuyCount(Dictionary<string, object> dataDic)
    {
        string buyMeatEggCount = eDataKey.Property_BuyGoodsCountMeatEgg.ToString();
        // The two keys are checked separately, so a save may hold either one alone; a missing egg
        // count falls back to 0.
        if (dataDic.ContainsKey(buyMeatEggCount))
        {
            int purchaseCount = Convert.ToInt32(dataDic[buyMeatEggCount]);
            BuyGoodsCountMeatEgg = purchaseCount;
        }
        else
        {
            BuyGoodsCountMeatEgg = 0;
        }

        string buyMeatGoldCount = eDataKey.Property_BuyGoodsCountMeatGold.ToString();
        // A missing gold count falls back to 1, not 0, so a save that has neither key loads as 0
        // for eggs and 1 for gold.
        if (dataDic.ContainsKey(buyMeatGoldCount))
        {
            int purchaseCount = Convert.ToInt32(dataDic[buyMeatGoldCount]);
            BuyGoodsCountMeatGold = purchaseCount;
        }
        else
        {
            BuyGoodsCountMeatGold = 1;
        }
    }
}
