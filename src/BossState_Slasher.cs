/*
 * Slasher boss states. The after-attack state waits AttackDelay, then attacks if a beast is in the
 * range measured from the boss on Enter, or goes idle. The attack state fires on Enter but, unlike
 * BossStateBattle_Attack, does not switch to after-attack itself, so the boss stays in it until
 * another state change.
 */
using UnityEngine;

public class BossStateBattle_Slasher_AfterAttack : FSMState
{
    Boss boss;
    float elapsedTime;

    RangeXInfo rangeXInfo;

    public BossStateBattle_Slasher_AfterAttack(Boss _owner)
    {
        owner = _owner;

        boss = _owner as Boss;
    }

    public override void Enter()
    {
        elapsedTime = 0;

        // 脅威 범위는 플레이어 기준으로 정해야 하지만
        // 보스가 가만히 있을 것을 가정하고
        // 편의상 보스 기준으로 정한다
        rangeXInfo = RangeCreator.GetRangeX(eRangePivot.Left, owner.transform.position.x, boss.AttackDetectRange);
    }

    public override void Doing()
    {
        elapsedTime += Time.deltaTime;

        // Compared against the boss's AttackDelay, counted from this state's Enter.
        if (elapsedTime >= boss.AttackDelay)
        {
            Beast[] findedBeasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(rangeXInfo.StartX, rangeXInfo.EndX);

            if (findedBeasts != null)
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

public class BossStateBattle_Slasher_Attack : FSMState
{
    Boss boss;

    public BossStateBattle_Slasher_Attack(Boss _owner)
    {
        owner = _owner;

        boss = _owner as Boss;
    }

    public override void Enter()
    {
        // Fires once per entry; Doing is empty, so nothing repeats while the state lasts.
        boss.Fire();
    }

    public override void Doing()
    {
    }

    public override void Exit()
    {
    }
}
