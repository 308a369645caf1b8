/*
 * Audio boss behaviour. Once fired, it waits 0.9 s, then hits beasts in a fixed x range up to 20
 * times at 0.25 s intervals, and finally moves to the after-attack state. The rightmost beast
 * takes full power and every other beast 20%. The range is built from the first bound fire spawn,
 * so that spawn must be read first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class BossAudioMania : Boss {
    float oneTimeAttackDamageCount = 20f;
    Transform attackContactor;
    RangeXInfo attackRangeInfo;
    BattleBeastFinder beastFinder;



    #region override methods
    /// <summary>
    /// base.Initialize fills StateList through InitializeFSMStates, so the idle state can be
    /// entered at the end; initFireSpawns must come before initValues, which reads attackContactor.
    /// </summary>
    public override void Initialize() {
        base.Initialize();
        initFireSpawns();
        initValues();
        InitializeState(ePawnState.Battle_Idle);
    }


    public override void InitializeFSMStates() {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_Idle(this));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_AudioMania_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_AudioMania_AfterAttack(this));
        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }

    /// <summary>
    /// Call this after Initialize: the 20-tick count divides the power, and the AttackDelay and
    /// AttackDuration set in initValues scale it.
    /// </summary>
    public override void PrepareBossPower() {
        setBossPower(oneTimeAttackDamageCount);
    }
    #endregion


    #region Fire Methods
    public override void Fire() {
        Animator.SetTrigger("Attack_A_Start");
        GameHost.PlaySFX(eSFX_Priority.Normal, "Boss_1400_Attack");
        StartCoroutine(fire());
    }


    IEnumerator fire() {
        yield return new WaitForSeconds(0.9f);

        for (int i = 0; i < oneTimeAttackDamageCount; ++i) {
            // Ticking stops as soon as the boss is being destroyed or is dead, and a null finder
            // result also ends the attack early.
            if ((CurrentState == ePawnState.Battle_Destroying) || (CurrentState == ePawnState.Battle_Death)) break;

            var beasts = beastFinder.FindBeastsInRange(attackRangeInfo.StartX, attackRangeInfo.EndX);
            if (beasts == null) {
                break;
            }

            // Sorting by x descending puts the rightmost beast at index 0, and it takes full
            // damage; for example, power 100 gives 100, 20 and 20 to three beasts.
            var targets = beasts.OrderByDescending(beast => beast.transform.position.x).ToArray();

            for(int j=0; j < targets.Length; ++j) {
                var target = targets[j];
                var damage = Stat.Power;
                if(j != 0) {
                    damage = Stat.Power * 0.2f;
                }
                GameHost.SendDamageToBeast(target, damage, target.RandomHitPos, playBeastHitFX);
            }
            

            yield return new WaitForSeconds(0.25f);
        }

        // A dying boss must not re-enter the after-attack state, so the finishing trigger and the
        // state change are skipped.
        if ((CurrentState == ePawnState.Battle_Destroying) || (CurrentState == ePawnState.Battle_Death)) yield break;

        Animator.SetTrigger("Attack_A_LoopEnd");
        SetCurrentState(ePawnState.Battle_AfterAttack);
    }
    #endregion


    #region Init methods

    void initFireSpawns() {
        var bfs = gameObject.GetComponent<BossFireSpawn>();
        attackContactor = bfs.BindFireSpawns[0];
    }

    void initValues() {
        AttackDelay = 4f;
        AttackDetectRange = 25f;
        AttackDuration = 6.31f;
        attackRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, attackContactor.transform.position.x, 32, new Margin(0, 8));
        beastFinder = GameHost.BattleBeastGenerator.Finder;

    }

    #endregion

    #region FX Methods
    void playBeastHitFX(Vector3 hitPos) {
        var fx = App.Instance.FXElements.BossAudioManiaHitFX;
        GameHost.PlayFX(fx.gameObject, hitPos);
    }
    #endregion
}
