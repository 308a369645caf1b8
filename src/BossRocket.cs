/*
 * Runs a rocket boss whose attack is a timed barrage. Fire starts the animation and sound, then a
 * coroutine deals damage in 20 ticks over a fixed range. The range is computed once from the first
 * fire spawn point during Initialize. Each tick hits every beast in that range: the right-most
 * beast takes full power and the rest take a fifth. The coroutine stops early if the boss is
 * destroying or dead. Otherwise it ends the loop animation and moves to Battle_AfterAttack.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class BossRocket : Boss
{
    private Transform attackContactor;
    private RangeXInfo attackRangeInfo;
    private BattleBeastFinder beastFinder;
    /// <summary>
    /// Serves both as the value passed to setBossPower and as the number of damage ticks in one
    /// attack.
    /// </summary>
    private float oneTimeAttackDamageCount = 20f;

    public override void Initialize()
    {
        base.Initialize();

        // Must come before initValues, which reads attackContactor's position to build the damage
        // range.
        initFireSpawns();
        initValues();
        InitializeState(ePawnState.Battle_Idle);
    }

    private void initFireSpawns()
    {
        BossFireSpawn fireSpawn = gameObject.GetComponent<BossFireSpawn>();
        attackContactor = fireSpawn.BindFireSpawns[0];
    }

    private void initValues()
    {
        AttackDelay = 4f;
        AttackDetectRange = 32f - 7f;
        AttackDuration = 6.15f;

        // The damage range is 32 units wide with a Margin of (0, 8), unlike the 25-unit
        // AttackDetectRange. It is fixed at initialisation, so later movement of the contactor is
        // not reflected.
        attackRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, attackContactor.transform.position.x, 32f, 
                                                 new Margin(0f, 8f));
        beastFinder = GameHost.BattleBeastGenerator.Finder;
    }

    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_Rocket_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_Rocket_AfterAttack(this));

        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }

    public override void PrepareBossPower()
    {
        setBossPower(oneTimeAttackDamageCount);
    }

    public override void Fire()
    {
        Animator.SetTrigger("Attack_A_Start");
        GameHost.PlaySFX(eSFX_Priority.Normal, "Boss_1200_Attack");

        StartCoroutine(fire());
    }

    private IEnumerator fire()
    {
        const float FIRST_PERIOD = 0.5f;
        const float PERIOD = 0.25f;

        // The 0.5 s lead-in plus 20 ticks of 0.25 s take about 5.5 s, inside the 6.15 s
        // AttackDuration.
        yield return new WaitForSeconds(FIRST_PERIOD);

        for (int i = 0; i < oneTimeAttackDamageCount; ++i)
        {
            yield return new WaitForSeconds(PERIOD);

            // The check comes after each wait, so a boss that breaks down mid-barrage deals no
            // further damage and skips the end trigger.
            if (CurrentState == ePawnState.Battle_Destroying || 
                CurrentState == ePawnState.Battle_Death)
            {
                yield break;
            }

            Beast[] beasts = beastFinder.FindBeastsInRange(attackRangeInfo.StartX, attackRangeInfo.EndX);
            if (beasts == null)
            {
                continue;
            }

            // Sorts by x from highest to lowest. For example, with Power 10 and beasts at x 15, 12
            // and 9, they take 10, 2 and 2.
            Beast[] sortedBeasts = beasts.OrderByDescending(beast => beast.transform.position.x).ToArray();
            for (int j = 0; j < sortedBeasts.Length; ++j)
            {
                Beast beast = sortedBeasts[j];

                float damageAmount = Stat.Power;
                if (j != 0)
                {
                    damageAmount = Stat.Power * 0.2f;
                }

                GameHost.SendDamageToBeast(beast, damageAmount, beast.RandomHitPos, playBeastHitFX);
            }
        }

        // Runs only when all 20 ticks finished without the boss breaking down.
        if (CurrentState != ePawnState.Battle_Destroying &&
            CurrentState != ePawnState.Battle_Death)
        {
            Animator.SetTrigger("Attack_A_LoopEnd");
            SetCurrentState(ePawnState.Battle_AfterAttack, false);
        }
    }

    private void playBeastHitFX(Vector3 hitPos)
    {
        FXDestroySelf rocketHitFX = App.Instance.FXElements.BossRocketHitFX;
        GameHost.PlayFX(rocketHitFX.gameObject, hitPos, null);
    }
}
