/*
 * On entering death, the state plays the troop's explosion effect and then calls Burst. The effect
 * gets a callback that requests break gold at the death position, but only when IsRequestReward is
 * set.
 */
using System;
using UnityEngine;


public class TroopStateBattle_Death : FSMState
{
	private Troop troop;

	public TroopStateBattle_Death(Pawn _owner)
	{
		owner = _owner;
		troop = owner as Troop;
	}

	public override void Enter()
	{
        var requestGoldAction = setRequestGoldAction();
		troop.PlayTroopExplosionFX(requestGoldAction);
        troop.Burst();
	}

	public override void Doing() {}

	public override void Exit() { }

	System.Action setRequestGoldAction()
	{
		// The position is captured at death, so the callback uses it even if it runs later.
		var troopPos = troop.transform.position;
		System.Action requestGold = () =>{};

		if (troop.IsRequestReward)
		{
			requestGold = () => {
				GameHost.RequestFieldObjBreakGold(troopPos);
			};
			
		}

		return requestGold;
	}
}
