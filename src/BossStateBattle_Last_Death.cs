/*
 * Death state for the last boss. If ClearAllStage is -1 on entry, it reports a first-time
 * all-stage clear, starts the ending, and Doing does nothing further. Otherwise Doing waits just
 * over 8 seconds and then reports LastBossDeath once.
 */
using UnityEngine;

public class BossStateBattle_Last_Death : FSMState
{
	private float elapsedTime = 0;
	private bool isFinishDestroyFX;

	private StageChanger stageChanger;

    public BossStateBattle_Last_Death(Pawn _owner)
    {
        owner = _owner;
        stageChanger = GameHost.StageChanger;
    }

    public override void Enter()
    {
		if(UserProperty.ClearAllStage == -1)
		{
			stageChanger.CheckStageChange(eBattleStageState.FirstTimeAllStageClear);
			App.Instance.StartEnding();
		}
	}

    public override void Doing()
    {
		if (UserProperty.ClearAllStage == -1 ) return;
		if (isFinishDestroyFX == true) return;

		elapsedTime += Time.deltaTime;
		if (elapsedTime > 8)
		{
			isFinishDestroyFX = true;
            stageChanger.CheckStageChange(eBattleStageState.LastBossDeath);
        }
    }

    public override void Exit()
    {
    }
}
