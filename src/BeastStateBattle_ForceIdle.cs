/*
 * Stops the move animation on entry and then holds; Doing and Exit do nothing.
 */
using UnityEngine;

public class BeastStateBattle_ForceIdle : FSMState
{
	public BeastStateBattle_ForceIdle(Pawn _owner)
	{
		owner = _owner;
	}

	public override void Enter()
	{
        owner.Animator.SetBool("IsMove", false);
    }

	public override void Doing()
	{
	}

	public override void Exit()
	{

	}
}
