/*
 * Pops meat, sets its OnFinish to PushObj so it returns itself, then starts dropping it.
 */
using UnityEngine;

public class MeatPool : CoinObjectPool<ItemMeat>
{
    public override ItemMeat PopObj(Vector2 spawnPos)
    {
        var meat = base.PopObj(spawnPos);
        meat.OnFinish = PushObj;
        meat.StartDrop();
        return meat;
    }
}
