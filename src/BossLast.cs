/*
 * Last boss on the BossExtention loop, whose attack duration depends on the skill. SetAttackData
 * starts with the key-0 duration of 4.5 seconds. ReadyFire runs in Fire before the damage
 * coroutine; it switches to the chosen skill's duration and calls setBossPower again.
 */
using System.Collections.Generic;

public class BossLast : BossExtention
{
    private const float ATTACK_DELAY = 3.0f;
    private const float ATTACK_DETECT_RANGE = 35f;
    private const int ATTACK_COUNT = 10;

    private Dictionary<int, float> ATTACK_DURATION = new Dictionary<int, float>()
    {
        { 0, 4.5f},
        { 1, 8},
    };

    public override void SetAttackData()
    {
        AttackDelay = ATTACK_DELAY;
        AttackDetectRange = ATTACK_DETECT_RANGE;
        AttackDuration = ATTACK_DURATION[0];
        AttackCount = ATTACK_COUNT;
    }

    public override void InitializeFSMStates()
    {
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_GreenLight_Idle(this, this.OnBehaviorScoreMic, eBehaviorState.ToZoomOut_Boss));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_Last_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_Last_AfterAttack(this));
        StateList.Add(ePawnState.Battle_Destroying, new BossStateBattle_Last_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new BossStateBattle_Last_Death(this));
    }

    protected override void ReadyFire(BossSkillData kSkillData)
    {
        // Skill types map to keys 0 and 1 (4.5 and 8 seconds); any other type throws
        // KeyNotFoundException here.
        AttackDuration = ATTACK_DURATION[(int)kSkillData.SkillType];
        setBossPower(AttackCount);
    }
}
