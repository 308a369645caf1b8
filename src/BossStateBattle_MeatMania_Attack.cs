/// <summary>
/// Attack state for this boss: entering it calls Fire once, and Doing and Exit do nothing.
/// </summary>
public class BossStateBattle_MeatMania_Attack : FSMState
{
	private Boss boss;
	
	public BossStateBattle_MeatMania_Attack(Boss _owner)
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
