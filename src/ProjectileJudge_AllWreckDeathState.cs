/// <summary>
/// Reports no hit once the wreck generator says every wreck is in its death state, and a hit
/// otherwise.
/// </summary>
public class ProjectileJudge_AllWreckDeathState : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {

        if (GameHost.BattleWreckGenerator.IsAllDeathState())
        {
            return false;
        }

        return true;
    }
}
