/*
 * Shared base for bosses that attack with data-driven skills. Initialize takes the first bound
 * fire spawn as the attack contact point and lets the subclass set its attack values. It then
 * builds the attack range from that point, loads the current stage boss's skill set, hooks the
 * battle camera to behavior scores and enters idle. Fire picks a random skill, triggers its
 * animation and sound, and calls the ReadyFire hook. It then starts a coroutine that deals damage
 * in repeated rounds before moving to the after-attack state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class BossExtention : Boss
{
    protected int AttackCount { get; set; }

    private Dictionary<int, BossSkillData> m_dicSkillDataSet;
    private Transform attackContactor;

    private BattleBeastFinder beastFinder;
    private RangeXInfo attackRangeInfo;
    protected BossSkillData m_kSelectedSkill;

    public abstract void SetAttackData();

    public override void Initialize()
    {
        base.Initialize();

        // Must run before initValues, which reads attackContactor to place the attack range.
        this.initFireSpawns();
        this.initValues();
        InitializeState(ePawnState.Battle_Idle);
    }

    private void initFireSpawns()
    {
        var fireSpawns = this.gameObject.GetComponent<BossFireSpawn>();
        this.attackContactor = fireSpawns.BindFireSpawns[0];
    }

    private void initValues()
    {
        var boos = BossSkillDataManager.Instance;
        var stage = UserProperty.CurrentStage;

        int bossId = IDFinder.FindCurrentStageBossID(stage.Value);
        SetAttackData();

        // The range starts at the contactor's x with a left pivot and a width of 32, plus the
        // given margin.
        attackRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, attackContactor.transform.position.x, 32f, new Margin(0, 8));
        beastFinder = GameHost.BattleBeastGenerator.Finder;
        m_dicSkillDataSet = boos.GetSkillDataSet(bossId);

        var camera = App.Instance.BattleCamera.GetComponent<BattleCameraZoomInOut>();
        OnBehaviorScoreBroadcaster.Subscribe(new Action<ScorePeriod>(camera.ListenToBehaviorState));
    }

    public override void PrepareBossPower()
    {
        setBossPower(AttackCount);
    }

    protected BossSkillData SelectSkill()
    {
        // The picked enum value is cast to int and used as the dictionary key, so the skill set
        // needs a key for each value this call can return.
        var index = EnumExtensions.RandomEnum<EBossSkillType>(0, m_dicSkillDataSet.Count);
        return m_dicSkillDataSet[(int)index];
    }

    protected virtual void ReadyFire(BossSkillData kSkillData)
    {

    }

    public override void Fire()
    {
        m_kSelectedSkill = SelectSkill();

        Animator.SetTrigger(m_kSelectedSkill.AnimationName);
        GameHost.PlaySFX(eSFX_Priority.Normal, m_kSelectedSkill.SFX);

        ReadyFire(m_kSelectedSkill);

        StartCoroutine(fire(m_kSelectedSkill));
    }

    private IEnumerator fire(BossSkillData kSkillData)
    {
        float firstAttackPower = this.Stat.Power;
        float afterAttackPower = this.Stat.Power * 0.2f;         // 후 공격은 최초 공격 수치의 20% 수치로만 데미지를 입힙니다

        Beast[] beasts = null;
        Beast beast = null;
        int beastCount = 0;

        yield return new WaitForSeconds(kSkillData.BeforeDelay);

        for (int attackCount = 0; attackCount < this.AttackCount; attackCount++)
        {
            yield return new WaitForSeconds(kSkillData.Interval);

            // Each round stops the coroutine if the boss is being destroyed or is dead, so no
            // later damage or state change follows.
            if (this.CurrentState == ePawnState.Battle_Destroying || this.CurrentState == ePawnState.Battle_Death)
                yield break;

            beasts = this.beastFinder.FindBeastsInRange(this.attackRangeInfo.StartX, this.attackRangeInfo.EndX);
            if (beasts == null)
                continue;

            // Sorting by x descending puts the rightmost beast at index 0, the one that takes full
            // damage; e.g. with Power 100, three beasts in range take 100, 20 and 20.
            beasts = beasts.OrderByDescending(target => target.transform.position.x).ToArray();
            beastCount = beasts.Length;
            for (int i = 0; i < beastCount; i++)
            {
                beast = beasts[i];

                // 첫 타겟은 정상 공격
                firstAttackPower = this.Stat.Power;
                if (i != 0)
                {
                    // 이후 타겟은 피해량 20%. 관통기
                    firstAttackPower = afterAttackPower;
                }

                GameHost.SendDamageToBeast(beast, firstAttackPower, beast.RandomHitPos, new Action<Vector3>(this.playBeastHitFX));
            }
        }

        yield return new WaitForSeconds(kSkillData.AfterDelay);

        // The after-attack switch is skipped while destroying or dead, so it does not override
        // those states.
        if (this.CurrentState != ePawnState.Battle_Destroying && this.CurrentState != ePawnState.Battle_Death)
            this.SetCurrentState(ePawnState.Battle_AfterAttack);

    }

    protected void playBeastHitFX(Vector3 hitPos)
    {
        GameHost.PlayFX(m_kSelectedSkill.HitFXObject, hitPos);
    }
}
