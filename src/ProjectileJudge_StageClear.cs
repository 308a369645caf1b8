/// <summary>
/// Reports no hit once IsAllDeath says every wreck is dead, and a hit otherwise.
/// </summary>
public class ProjectileJudge_StageClear : ProjectileJudge
{

    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        if (GameHost.BattleWreckGenerator.IsAllDeath() == true)
        {
            return false;
        }

        return true;
    }
}
