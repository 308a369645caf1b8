/*
 * Pops cages from the base pool and wires OnFinish to PushObj so each cage returns itself.
 */
using UnityEngine;

public class BeastCagePool : PositionObjectPool<ItemBeastCage>
{
	public override ItemBeastCage PopObj(Vector2 spawnPos)
	{
		ItemBeastCage popItem = base.PopObj(spawnPos);
		popItem.OnFinish = PushObj;
		return popItem;
	}
}
