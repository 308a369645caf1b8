/// <summary>
/// BeastSkillState가 AfterSkill(전투에서 스킬 발동 이후 수행할 상태)로 작동하기 위한 FSMState.
/// 
/// 이 스크립트 내의 함수들은 BeastAfterSkillPattern의 패턴에 따른 다른 분기의 함수를 동작하도록 한다.
/// </summary>
public class BeastStateBattle_AfterSkill : FSMState
{
    #region Member Variables
    /// <summary>
    /// Chosen once in the constructor and reused every time the state is entered.
    /// </summary>
    private BeastAfterSkillPattern m_kBeastAfterSkillPattern;
    private Beast m_kBeast;
    #endregion

    public BeastStateBattle_AfterSkill(Pawn kOwner, eAfterSkillType eAfterSkill)
	{
		owner = kOwner;
        m_kBeast = (kOwner as Beast);
        // The after-skill type fixes which pattern handles this beast's Enter, Doing and Exit
        // calls.
        m_kBeastAfterSkillPattern = CreateAfterSkillFSMState(m_kBeast, eAfterSkill);
    }

	public override void Enter ()
    {
        m_kBeastAfterSkillPattern.EnterAction();
    }

	public override void Doing ()
    {
        m_kBeastAfterSkillPattern.DoingAction();
    }

	public override void Exit ()
    {
        m_kBeastAfterSkillPattern.ExitAction();
    }

    private BeastAfterSkillPattern CreateAfterSkillFSMState(Beast kStateOwner, eAfterSkillType eAfterSkill)
    {
        BeastAfterSkillPattern kBeastAfterSkillAttempt = null;

        // Any value other than None or RushAttack leaves the result null.
        switch (eAfterSkill)
        {
            case eAfterSkillType.None:
                {
                    kBeastAfterSkillAttempt = new BeastAfterSkillState_None();
                    break;
                }
            case eAfterSkillType.RushAttack:
                {
                    kBeastAfterSkillAttempt = new BeastAfterSkillState_RushAttack();
                    break;
                }
        }

        if (kBeastAfterSkillAttempt != null)
        {
            // CacheValues must run before use, because the patterns read m_kOwnerBeast in their
            // actions.
            kBeastAfterSkillAttempt.CacheValues(kStateOwner);
        }

        return kBeastAfterSkillAttempt;
    }
}
