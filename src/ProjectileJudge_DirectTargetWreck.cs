/// <summary>
/// Hits whenever the owner's Beast component currently has a TargetWreck, and misses when that
/// target is null; the projectile's position is not used.
/// </summary>
public class ProjectileJudge_DirectTargetWreck : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        Beast beast = attr.Owner.GetComponent<Beast>();
        Wreck targetWreck = beast.TargetWreck;

        if (targetWreck == null)
        {
            return false;
        }

        return true;
    }
}
