/*
 * Supplies the activation, projectile and hit-effect prefabs for this beast skill from
 * App.Instance's FX and player-projectile containers, with a beast-id switch between two variants.
 */
using UnityEngine;

/// <summary>
/// 비스트 스킬 : 볼트 던지기.
/// </summary>
public class ProjectileRes_Skill_ThrowBolt : ProjectileRes
{    
    public ProjectileRes_Skill_ThrowBolt()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        // ActiveFXPrefab is set only here; the beast-id switch never touches it.
        ActiveFXPrefab = fxResources.BeastSkillThrowBoltActiveFX.gameObject;
        ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThrowBolt;
        EndPerformFXPrefab = fxResources.BeastSkillThrowBoltHitFx.gameObject;
    }

    /// <summary>
    /// Id 1000080 restores the constructor's projectile and hit effect, 1000081 selects the
    /// second-variant pair, and any other id leaves both as they are.
    /// </summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        if( beastId == 1000080 )
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThrowBolt;
            EndPerformFXPrefab = fxResources.BeastSkillThrowBoltHitFx.gameObject;
        }

        if( beastId == 1000081 )
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThrowBolt2;
            EndPerformFXPrefab = fxResources.BeastSkillThrowBoltHit2Fx.gameObject;
        }
    }
}
