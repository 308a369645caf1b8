/*
 * Idle watch for this boss. Every 0.5 seconds it scans a range of AttackDetectRange, fixed on
 * entry at the boss's x. When beasts are found, it broadcasts the zoom-out score period and
 * switches to Battle_Attack; otherwise it restarts its timer.
 */
using UnityEngine;

public class BossStateBattle_GreenLight_Idle : FSMState
{
	private Boss boss;

	private RangeXInfo rangeXInfo;

	private float beastDetectTime;
	private float elapsedTime;

	private ScorePeriod zoomOutCommandKey;
	private Broadcaster<ScorePeriod>.MIC zoomOutMic;

    public BossStateBattle_GreenLight_Idle(Boss _owner, Broadcaster<ScorePeriod>.MIC _zoomOutMic, eBehaviorState zoomOutState)
    {
        owner = _owner;
        boss = _owner;
		zoomOutMic = _zoomOutMic;
		// The broadcast key is looked up once, at construction, from the ZoomInOutScorePeriods
		// entry for zoomOutState.
		zoomOutCommandKey = GameHost.BehaviorScore.ZoomInOutScorePeriods[zoomOutState];
		beastDetectTime = 0.5f;
    }

	public override void Enter()
	{
		elapsedTime = 0;
		rangeXInfo = RangeCreator.GetRangeX(eRangePivot.Left, owner.transform.position.x, boss.AttackDetectRange);
	}

	public override void Doing()
	{
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= beastDetectTime)
		{
			Beast[] detectedBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(rangeXInfo.StartX, rangeXInfo.EndX);
			if (detectedBeasts != null)
			{
				// The zoom-out message is sent before the state change.
				zoomOutMic.Say(zoomOutCommandKey);
				owner.SetCurrentState(ePawnState.Battle_Attack);
			}
			else
			{
				// Resetting to zero drops any overshoot, so each scan comes at least 0.5 s after
				// the previous one.
				elapsedTime = 0;
			}
		}
	}

	public override void Exit()
	{
	}
}
