/*
 * Tracks the coins currently out of the pool and calls ExternalUpdate on each one every frame,
 * adding items on pop and removing them before they go back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 떨어지는 재화 아이템 풀 : 활성화된 아이템을 매 프레임 움직임 </summary>
public class CoinObjectPool<T> : PositionObjectPool<T> where T : CoinItem
{
    private readonly List<T> activeItems = new List<T>();

    public override T PopObj(Vector2 spawnPos)
    {
        T item = base.PopObj(spawnPos);
        activeItems.Add(item);
        return item;
    }

    public override void PushObj(T target)
    {
        activeItems.Remove(target);
        base.PushObj(target);
    }

    private void Update()
    {
        // Iterates backwards so that an item removed during its own update does not cause the next
        // item to be skipped.
        for (int i = activeItems.Count - 1; i >= 0; i--)
        {
            activeItems[i].ExternalUpdate();
        }
    }
}
