/// <summary>
/// Attack state: every entry calls the boss's Fire once, and Doing and Exit are empty.
/// </summary>
public class BossStateBattle_Mace_Attack : FSMState
{
	private Boss boss;

	public BossStateBattle_Mace_Attack(Boss _owner)
	{
		owner = _owner;
		boss = _owner;
	}

	public override void Enter()
	{
		boss.Fire();
	}

	public override void Doing()
	{
	}

	public override void Exit()
	{
	}
}
