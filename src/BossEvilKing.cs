/// <summary>
/// Configures the EvilKing boss for the shared BossExtention attack loop. It sets a 4-second attack
/// delay, a 35-unit detection range, a 4.5-second attack duration and ten damage rounds per attack,
/// and registers its own attack states.
/// </summary>
public class BossEvilKing : BossExtention
{
    private const float ATTACK_DELAY = 4.0f;
    private const float ATTACK_DETECT_RANGE = 35f;
    private const float ATTACK_DURATION = 4.5f;
    private const int ATTACK_COUNT = 10;

    public override void SetAttackData()
    {
        AttackDelay = ATTACK_DELAY;
        AttackDetectRange = ATTACK_DETECT_RANGE;
        AttackDuration = ATTACK_DURATION;
        AttackCount = ATTACK_COUNT;
    }

    public override void InitializeFSMStates()
    {
        // The idle state is reused from GreenLight and gets the behavior mic with the
        // ToZoomOut_Boss value.
        StateList.Add(ePawnState.Battle_Idle, new BossStateBattle_GreenLight_Idle(this, this.OnBehaviorScoreMic, eBehaviorState.ToZoomOut_Boss));
        StateList.Add(ePawnState.Battle_Attack, new BossStateBattle_EvilKing_Attack(this));
        StateList.Add(ePawnState.Battle_AfterAttack, new BossStateBattle_EvilKing_AfterAttack(this));
        StateList.Add(ePawnState.Battle_Destroying, new WreckStateBattle_Destroying(this));
        StateList.Add(ePawnState.Battle_Death, new WreckStateBattle_Death(this));
    }
}
