/// <summary>
/// Death state for BossUnderConstructB: on entry it destroys the boss's sub-troops and reports
/// WreckDeath to the stage changer, while Doing and Exit do nothing.
/// </summary>
public class BossStateBattle_UnderConstructB_Death : FSMState
{
	private BossUnderConstructB bossUnderConstructB;

    public BossStateBattle_UnderConstructB_Death(Pawn _owner)
    {
        owner = _owner;
        bossUnderConstructB = _owner as BossUnderConstructB;
    }

    public override void Enter()
    {
		bossUnderConstructB.DestorySubTroops();
		GameHost.StageChanger.CheckStageChange(eBattleStageState.WreckDeath);
    }

    public override void Doing()
    {
    }

    public override void Exit()
    {
    }
}
