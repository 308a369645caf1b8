/*
 * Final wreck state; entering it reports a wreck death to the stage changer, and it does nothing
 * afterwards.
 */
using UnityEngine;


public class WreckStateBattle_Death : FSMState
{
	public WreckStateBattle_Death( Pawn _owner )
	{
		owner = _owner;
	}

	public override void Enter()
	{
		GameHost.StageChanger.CheckStageChange( eBattleStageState.WreckDeath );
	}

	public override void Doing()
	{
	}

	public override void Exit()
	{
	}
}
