/*
 * Supplies the projectile and hit-effect prefabs for this beast skill from the FX and
 * player-projectile containers on App.Instance. The constructor sets the first-variant pair, and
 * ChangeProjectilePrefabByBeastId can switch to the second.
 */
using UnityEngine;

/// <summary>
/// 비스트 스킬 : B형 '비스트별 타입 체크는 하지 않았다. 사전역할.'
/// </summary>
public class ProjectileRes_Skill_SwordFlapping : ProjectileRes
{
    public ProjectileRes_Skill_SwordFlapping()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ActiveFXPrefab = null;
        ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_SwordFlapping;
        EndPerformFXPrefab = fxResources.BeastSkillSwordFlappingHitFX.gameObject;
    }

    /// <summary>
    /// Projectile and end effect always switch together: id 1000330 restores the constructor's
    /// pair, 1000331 selects the second-variant pair, and any other id leaves both unchanged.
    /// </summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        if( beastId == 1000330 )
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_SwordFlapping;
            EndPerformFXPrefab = fxResources.BeastSkillSwordFlappingHitFX.gameObject;
        }

        if( beastId == 1000331 )
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_SwordFlapping2;
            EndPerformFXPrefab
                = fxResources.BeastSkillSwordFlappingHit2FX.gameObject;
        }
    }
}
