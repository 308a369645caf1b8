/*
 * Runs a boss that alternates two hands, A and B, each dealing damage in ten quick ticks. Fire
 * plays a sound and triggers the next hand's start animation. onAttackA and onAttackB each start
 * the same tick coroutine at the contact point. After its ticks, the coroutine plays the matching
 * hand's loop-end trigger and moves to Battle_AfterAttack. attackHand is shared between the
 * trigger choice and the loop-end choice.
 */
using UnityEngine;
using System.Collections;

public class BossSlasher : Boss
{
    private enum eAttackHand { A, B }

    /// <summary>
    /// Starts at A, so the first Fire flips it and uses hand B.
    /// </summary>
    private eAttackHand attackHand = eAttackHand.A;

    private float oneTimeAttackDamageCount;
    private float oneTimeAttackDuration;
    private float attackPeriod;

    public override void Initialize()
    {
        base.Initialize();

        initValues();
        InitializeState(ePawnState.Battle_Idle);
    }

    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_Slasher_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_Slasher_AfterAttack(this));

        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }

    private void initValues()
    {
        AttackDelay = 1f;
        AttackDetectRange = 30f;
        AttackDuration = 3.39f;

        oneTimeAttackDuration = 2f;
        oneTimeAttackDamageCount = 10f;
        // 2 s spread over 10 ticks gives 0.2 s between hits.
        attackPeriod = oneTimeAttackDuration / oneTimeAttackDamageCount;
    }

    public override void PrepareBossPower()
    {
        // Passes the tick count of 10 to setBossPower.
        setBossPower(oneTimeAttackDamageCount);
    }

    public override void Fire()
    {
        GameHost.PlaySFX(eSFX_Priority.Normal, "Boss_800_Attack");
        setAnimatorByAttack();
    }

    private void setAnimatorByAttack()
    {
        // Flips the hand before choosing the trigger, so the trigger always names the new hand.
        eAttackHand nextHand = (attackHand == eAttackHand.A) ? eAttackHand.B : eAttackHand.A;
        string trigger = (nextHand == eAttackHand.A) ? "Attack_A_Start" : "Attack_B_Start";

        Animator.SetTrigger(trigger);
        attackHand = nextHand;
    }

    private void onAttackA(Vector3 contactorPos)
    {
        StartCoroutine(attackByDotDamage(contactorPos));
    }

    private void onAttackB(Vector3 contactorPos)
    {
        StartCoroutine(attackByDotDamage(contactorPos));
    }

    private IEnumerator attackByDotDamage(Vector3 contactorPos)
    {
        // Center-pivoted range at the contact x, using the 30-unit detect range with a Margin of
        // (15, 0).
        RangeXInfo attackRangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, contactorPos.x, AttackDetectRange, 
                                                            new Margin(AttackDetectRange * 0.5f, 0f));
        for (int i = 0; i < oneTimeAttackDamageCount; ++i)
        {
            // Checked both before and after each wait, so a tick never lands once the boss is
            // destroying or dead.
            if (CurrentState == ePawnState.Battle_Destroying || CurrentState == ePawnState.Battle_Death)
            {
                yield break;
            }

            yield return new WaitForSeconds(attackPeriod);

            if (CurrentState == ePawnState.Battle_Destroying || CurrentState == ePawnState.Battle_Death)
            {
                yield break;
            }

            // This lookup only decides whether to hit and play the sound. The damage call does its
            // own closest-beast search over the same range.
            Beast beast = GameHost.BattleBeastGenerator.Finder.FindClosestBeast(attackRangeInfo.StartX, attackRangeInfo.EndX);
            if (beast != null)
            {
                GameHost.SendDamageToClosestAnyRoleBeast(attackRangeInfo, Stat.Power, playSlasherHitFX);

                // Picks Hit1, Hit2 or Hit3, because the int Random.Range excludes 4.
                string sfxName = "Boss_800_Attack_Hit" + UnityEngine.Random.Range(1, 4);
                GameHost.PlaySFX(eSFX_Priority.Normal, sfxName);
            }
        }

        // Uses the current hand, which is the one set by the last Fire.
        string trigger = (attackHand == eAttackHand.A) ? "Attack_A_LoopEnd" : "Attack_B_LoopEnd";
        Animator.SetTrigger(trigger);
        SetCurrentState(ePawnState.Battle_AfterAttack, false);
    }

    private void playSlasherHitFX(Vector2 hitPos)
    {
        FXElements fxElements = App.Instance.FXElements;
        GameObject slasherHitFX = fxElements.BossSlasherHitFX.gameObject;
        GameHost.PlayFX(slasherHitFX, hitPos, null);
    }
}
