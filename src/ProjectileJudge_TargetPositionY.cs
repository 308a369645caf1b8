/// <summary>
/// Hits once the projectile's y is at or below TargetPosition's y, which suits falling projectiles;
/// x is ignored.
/// </summary>
public class ProjectileJudge_TargetPositionY : ProjectileJudge
{
    public override bool ExecuteJudge(ProjectileRes resInfo, ProjectileAttr attr)
    {
        float currentPos = attr.Player.transform.position.y;
        float targetPos = attr.TargetPosition.y;

        if (currentPos <= targetPos)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
