/*
 * Pops candies, sends each back through PushObj on finish, and starts its drop.
 */
using UnityEngine;

public class CandyPool : CoinObjectPool<ItemCandy>
{
	public override ItemCandy PopObj(Vector2 spawnPos)
	{
		ItemCandy popItem = base.PopObj(spawnPos);
		popItem.OnFinish = PushObj;
		popItem.StartDrop();
		return popItem;
	}
}
