/*
 * Holds a newly spawned beast still, then moves it to Battle_Move once a spawn delay from the game
 * database has passed.
 */
using UnityEngine;


public class BeastStateBattle_Spawn : FSMState
{
	Beast beast;
	float elapsedTime;

	public BeastStateBattle_Spawn( Pawn _owner )
	{
		owner = _owner;
		beast = owner as Beast;
	}

	public override void Enter()
	{
		elapsedTime = 0.0f;
		beast.PlayStat.SpawnDelay = GameHost.GameDB.GetBeastSpawnDelay();
		beast.Animator.SetBool( "IsMove", false );

		beast.SetAnimationSpeed();
	}

	public override void Doing()
	{
		// Standby frames do not count toward the delay.
		if ( beast.PlayStat.IsStandBy )
			return;

		elapsedTime += Time.deltaTime;
		if ( elapsedTime >= beast.PlayStat.SpawnDelay )
		{
			beast.SetCurrentState( ePawnState.Battle_Move );
		}
	}

	public override void Exit()
	{
	}
}
