using UnityEngine;

/// <summary>
/// Beast 스킬 발동 이후의 공격 Pattern.
/// 
/// 
/// BeastStateBattle_AfterSkill 상태 내의 동작 함수들을 분기시키는 목적으로 활용된다.
/// 
/// Child 클래스들은 EnterAction(), DoingAction(), ExitAction()을 구현한다.
/// </summary>
public abstract class BeastAfterSkillPattern
{
    #region Properties
    public Beast m_kOwnerBeast { get; private set; }
    #endregion

    public abstract void EnterAction();
    public abstract void DoingAction();
    public abstract void ExitAction();

    /// <summary>
    /// Must be called before EnterAction, because the subclasses read m_kOwnerBeast without a null
    /// check.
    /// </summary>
    public void CacheValues(Beast kBeast)
    {
        m_kOwnerBeast = kBeast;
    }
}
