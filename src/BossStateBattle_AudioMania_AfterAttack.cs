/*
 * After an attack, the boss waits here before deciding what to do next. Enter resets the timer and
 * takes an x range of AttackDetectRange, pivoted left at the boss's x. Once AttackDelay seconds
 * have passed, Doing switches to Battle_Attack if the finder returns beasts in that range, and to
 * Battle_Idle otherwise.
 */
using UnityEngine;

public class BossStateBattle_AudioMania_AfterAttack : FSMState
{
    private Boss boss;

    private float elapsedTime;

    private RangeXInfo rangeXInfo;

    public BossStateBattle_AudioMania_AfterAttack(Boss _owner)
    {
        owner = _owner;
        boss = _owner;
    }

    public override void Enter()
    {
        elapsedTime = 0;
        // The range is computed once per entry, so it stays fixed until the state is entered
        // again.
        rangeXInfo = RangeCreator.GetRangeX(eRangePivot.Left, owner.transform.position.x, boss.AttackDetectRange);
	}

    public override void Doing()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime >= boss.AttackDelay)
        {
            Beast[] detectedBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(rangeXInfo.StartX, rangeXInfo.EndX);
            if (detectedBeasts != null)
            {
                owner.SetCurrentState(ePawnState.Battle_Attack);
            }
            else
            {
                owner.SetCurrentState(ePawnState.Battle_Idle);
            }
        }
    }

    public override void Exit()
    {
    }
}
