/*
 * Pops gold coins that push themselves back to this pool when done and start dropping at once,
 * with a spread range that depends on how they were spawned.
 */
using UnityEngine;

public class GoldCoinPool : CoinObjectPool<ItemGoldCoin>
{
    /// <summary>
    /// Always passed as the minimum to SetSpreadMinMax, together with SPREAD_MAX or
    /// HIT_WRECK_SPREAD_MAX; the two maximums differ only in x (2 against 0).
    /// </summary>
    private static readonly Vector2 SPREAD_MIN = new Vector2(-2.0f, 2.0f);
    private static readonly Vector2 SPREAD_MAX = new Vector2(2.0f, 3.0f);
    // 장애물을 때려서 나온 골드는 비스트 쪽(왼쪽)으로만 튄다.
    private static readonly Vector2 HIT_WRECK_SPREAD_MAX = new Vector2(0.0f, 3.0f);

    public override ItemGoldCoin PopObj(Vector2 spawnPos)
    {
        return popCoin(spawnPos, SPREAD_MAX);
    }

    public ItemGoldCoin PopObjHitWreck(Vector2 spawnPos)
    {
        return popCoin(spawnPos, HIT_WRECK_SPREAD_MAX);
    }

    private ItemGoldCoin popCoin(Vector2 spawnPos, Vector2 spreadMax)
    {
        ItemGoldCoin coin = base.PopObj(spawnPos);
        coin.OnFinish = PushObj;
        coin.SetSpreadMinMax(SPREAD_MIN, spreadMax);
        coin.StartDrop();
        return coin;
    }
}
