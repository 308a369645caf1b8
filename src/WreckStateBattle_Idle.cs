/*
 * Wreck state with no behaviour on entry, per frame or on exit.
 */
using UnityEngine;


public class WreckStateBattle_Idle : FSMState
{
	public WreckStateBattle_Idle( Wreck _owner )
	{
		owner = _owner;
	}

	public override void Enter()
	{
	}

	public override void Doing()
	{
	}

	public override void Exit()
	{
	}
}
