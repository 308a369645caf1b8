/// <summary>
/// Every phase does nothing, so the owning state can call it unconditionally.
/// </summary>
public class BeastAfterSkillState_None : BeastAfterSkillPattern
{
    public override void EnterAction()
    {
        return;
    }

    public override void DoingAction()
    {
        return;
    }

    public override void ExitAction()
    {
        return;
    }
}
