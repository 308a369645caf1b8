/// <summary>
/// Attack state for this boss: entering calls Fire once, and Doing and Exit do nothing at all.
/// </summary>
public class BossStateBattle_GreenLight_Attack : FSMState
{
	Boss boss;

	public BossStateBattle_GreenLight_Attack(Boss _owner)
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
