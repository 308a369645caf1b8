/*
 * Runs a mace boss whose single Fire starts a chain of attack animations that speeds up with each
 * swing. Fire triggers the first swing. onFinishAttackAnimation then either re-triggers at a
 * higher Animator speed or ends the chain and switches the state machine to Battle_AfterAttack.
 * maceAttackCount and addedAnimSpeed carry the chain's progress between swings, and they are reset
 * whenever the chain ends. onAttackA and onAttackB apply damage at the contact point and play the
 * ground-hit effect on lane 2.
 */
using UnityEngine;

public class BossMeatMania : Boss
{
    /// <summary>
    /// Number of swings triggered in the current chain; it is cleared by
    /// setBackToOriginAttackAnimValues.
    /// </summary>
    private int maceAttackCount = 0;
    /// <summary>
    /// Animator speed for the next swing, starting at 1 and growing by 0.25 per chained swing.
    /// </summary>
    private float addedAnimSpeed = 1f;

    private bool isDestroyingOrDeath
    {
        get { return CurrentState == ePawnState.Battle_Destroying || CurrentState == ePawnState.Battle_Death; }
    }

    public override void Initialize()
    {
        base.Initialize();

        initValues();
        InitializeState(ePawnState.Battle_Idle);
    }

    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_MeatMania_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_MeatMania_AfterAttack(this));

        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }

    private void initValues()
    {
        AttackDelay = 0.867f;
        // Evaluates to 32 and is also used as the damage range width in sendDamageToBeast.
        AttackDetectRange = 30f + 2f;
        AttackDuration = 14.43f;
    }

    public override void PrepareBossPower()
    {
        float power = 30f;
        setBossPower(power);
    }

    public override void Fire()
    {
        setAnimatorByAttack();
    }

    private void setAnimatorByAttack()
    {
        Animator.speed = addedAnimSpeed;

        Animator.SetTrigger("Attack");
        // Counting after the trigger means the first swing of a chain leaves the count at 1.
        maceAttackCount += 1;
    }

    /// <summary>
    /// If the boss is breaking down, only resets and stops. Otherwise it keeps re-triggering until
    /// the count passes 15. Starting from a reset chain, that gives 16 swings whose speeds run 1,
    /// 1.25, … up to 1 + 15 × 0.25 = 4.75.
    /// </summary>
    private void onFinishAttackAnimation()
    {
        if (isDestroyingOrDeath)
        {
            setBackToOriginAttackAnimValues();
            return;
        }

        // With a count of 16, the chain ends here and resets before the state change, so the next
        // Fire starts again at speed 1.
        if (maceAttackCount > 15)
        {
            setBackToOriginAttackAnimValues();
            SetCurrentState(ePawnState.Battle_AfterAttack, false);
            return;
        }

        increaseAnimSpeedValue();
        setAnimatorByAttack();
    }

    private void increaseAnimSpeedValue()
    {
        addedAnimSpeed += 0.25f;

        // Caps the speed at 5. A chain starting at 1 stops at 4.75, so the cap only matters if a
        // chain begins from a higher leftover speed.
        const float MAX_SPEED = 5f;
        if (addedAnimSpeed > MAX_SPEED)
        {
            addedAnimSpeed = MAX_SPEED;
        }
    }

    private void setBackToOriginAttackAnimValues()
    {
        Animator.speed = 1f;
        addedAnimSpeed = 1f;
        maceAttackCount = 0;
    }

    private void onAttackA(Vector3 contactorPos)
    {
        sendDamageToBeast(contactorPos);
        GameHost.PlaySFX(eSFX_Priority.Normal, "Boss_600_skill1");
    }

    private void onAttackB(Vector3 contactorPos)
    {
        sendDamageToBeast(contactorPos);
        GameHost.PlaySFX(eSFX_Priority.Normal, "Boss_600_skill2");
    }

    private void sendDamageToBeast(Vector3 contactorPos)
    {
        // Builds a left-pivoted range starting at the contact x, 32 units wide, with a Margin of
        // (0, 6).
        RangeXInfo attackRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, contactorPos.x, AttackDetectRange,
                                                            new Margin(0f, 6f));

        GameHost.SendDamageToClosestAnyRoleBeast(attackRangeInfo, Stat.Power, playMaceHitFX);

        FXElements fxElements = App.Instance.FXElements;
        GameObject maceGroundHitFX = fxElements.BossMaceGroundHitFX.gameObject;
        // The ground effect always uses lane index 2's height and keeps only the x of the contact
        // point.
        float yPos = GameHost.BattleLaneHandler[2].y;
        GameHost.PlayFX(maceGroundHitFX, new Vector2(contactorPos.x, yPos), null);
    }

    private void playMaceHitFX(Vector2 hitPos)
    {
        FXElements fxElements = App.Instance.FXElements;
        GameObject maceHitFX = fxElements.BossMaceHitFX.gameObject;
        GameHost.PlayFX(maceHitFX, hitPos, null);
    }

    private void OnDrawGizmos()
    {
    }
}
