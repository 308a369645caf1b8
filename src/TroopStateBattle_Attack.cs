/// <summary>
/// A one-shot state: Enter tries an attack and immediately switches the troop back to Battle_Idle;
/// Doing and Exit do nothing.
/// </summary>
public class TroopStateBattle_Attack : FSMState
{
	private Troop troop;

	public TroopStateBattle_Attack(Pawn _owner)
	{
		owner = _owner;
		troop = owner as Troop;
	}

	public override void Enter()
	{
		troop.AttemptAttack();
		troop.SetCurrentState(ePawnState.Battle_Idle);
	}

	public override void Doing()
	{
	}

	public override void Exit()
	{
	}
}
