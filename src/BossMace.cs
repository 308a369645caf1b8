/*
 * Mace boss that attacks with a chain of swings that speed up. Fire starts the first swing, and
 * each onFinishAttackAnimation call starts the next one 0.25 faster. Once more than 15 swings have
 * played, it resets the animator values and moves to after-attack. If the boss is destroying or
 * dead, the chain stops and only the values are reset. onAttackA and onAttackB differ only in
 * sound: both damage the closest beast near the contact point and show a ground hit effect.
 */
using UnityEngine;

public class BossMace : Boss
{
    private int maceAttackCount;
    private float addedAnimSpeed = 1f;

    private bool isDestroyingOrDeath
    {
        get { return this.CurrentState == ePawnState.Battle_Destroying || this.CurrentState == ePawnState.Battle_Death; }
    }

    public override void Initialize()
    {
        base.Initialize();

        this.initValues();

        InitializeState(ePawnState.Battle_Idle);
    }

    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_Mace_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_Mace_AfterAttack(this));
        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }

    private void initValues()
    {
        this.AttackDelay = 0.867f;
        this.AttackDetectRange = 32f;
        this.AttackDuration = 12.77f;
    }

    public override void PrepareBossPower()
    {
        float totalPower = 30;
        this.setBossPower(totalPower);
    }

    public override void Fire()
    {
        this.setAnimatorByAttack();
    }

    private void setAnimatorByAttack()
    {
        this.Animator.speed = this.addedAnimSpeed;
        this.Animator.SetTrigger("Attack");
        this.maceAttackCount++;
    }

    private void onFinishAttackAnimation()
    {
        if (this.isDestroyingOrDeath)
        {
            this.setBackToOriginAttackAnimValues();
            return;
        }

        // Fire makes the count 1 and each repeat adds one, so this check passes at 16: sixteen
        // swings, the last at speed 4.75.
        if (this.maceAttackCount > 15)
        {
            this.setBackToOriginAttackAnimValues();
            this.SetCurrentState(ePawnState.Battle_AfterAttack);
            return;
        }

        this.increaseAnimSpeedValue();
        this.setAnimatorByAttack();
    }

    private void increaseAnimSpeedValue()
    {
        this.addedAnimSpeed += 0.25f;
        if (this.addedAnimSpeed > 5)
        {
            this.addedAnimSpeed = 5f;
        }
    }

    private void setBackToOriginAttackAnimValues()
    {
        this.Animator.speed = 1;
        this.addedAnimSpeed = 1;
        // Resetting the count lets the next Fire start a new sixteen-swing chain.
        this.maceAttackCount = 0;
    }

    private void onAttackA(Vector3 contactorPos)
    {
        this.sendDamageToBeast(contactorPos);
        GameHost.PlaySFX(eSFX_Priority.Normal, "Boss_600_skill1");
    }

    private void onAttackB(Vector3 contactorPos)
    {
        this.sendDamageToBeast(contactorPos);
        GameHost.PlaySFX(eSFX_Priority.Normal, "Boss_600_skill2");
    }

    private void sendDamageToBeast(Vector3 contactorPos)
    {
        // The range starts at the contact x with a left pivot, spans AttackDetectRange (32) and
        // adds the given margin.
        var attackRange = RangeCreator.GetRangeX(eRangePivot.Left, contactorPos.x, this.AttackDetectRange, new Margin(0, 6));
        GameHost.SendDamageToClosestAnyRoleBeast(attackRange, this.Stat.Power, this.playMaceHitFX);

        var p = App.Instance.FXElements;
        var fx = p.BossMaceGroundHitFX.gameObject;

        // The ground effect sits at the contact x on the y of lane index 2, not at the contact
        // height.
        var groundY = GameHost.BattleLaneHandler[2].y;
        GameHost.PlayFX(fx, new Vector2(contactorPos.x, groundY));
    }

    private void playMaceHitFX(Vector2 hitPos)
    {
        var p = App.Instance.FXElements;
        var fx = p.BossMaceHitFX.gameObject;
        GameHost.PlayFX(fx, hitPos);
    }

    void OnDrawGizmos()
    {
    }
}
