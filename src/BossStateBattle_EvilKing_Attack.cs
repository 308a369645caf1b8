/// <summary>
/// Attack state: Enter calls the boss's Fire a single time, and Doing and Exit are empty.
/// </summary>
public class BossStateBattle_EvilKing_Attack : FSMState
{
	private Boss boss;

	public BossStateBattle_EvilKing_Attack(Boss kBoss)
	{
		owner = kBoss;
		boss = kBoss;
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
