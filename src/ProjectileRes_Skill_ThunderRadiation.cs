/*
 * Supplies the projectile and hit-effect prefabs for this beast skill from App.Instance's
 * containers. ActiveFXPrefab stays null, and a beast-id switch chooses between two variants.
 */
using UnityEngine;

/// <summary>
/// 비스트 스킬 : 무적의 화살.
/// </summary>
public class ProjectileRes_Skill_ThunderRadiation : ProjectileRes
{    
    public ProjectileRes_Skill_ThunderRadiation()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ActiveFXPrefab = null;
        ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThunderRadiation;
        EndPerformFXPrefab = fxResources.BeastSkillThunderRadiationHitFX.gameObject;
    }

    /// <summary>
    /// Id 1000320 restores the constructor's projectile and hit effect, 1000321 selects the
    /// second-variant pair, and any other id leaves both unchanged.
    /// </summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        if(beastId == 1000320)
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThunderRadiation;
            EndPerformFXPrefab = fxResources.BeastSkillThunderRadiationHitFX.gameObject;
        } 
        
        if( beastId == 1000321 )
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThunderRadiation2;
            EndPerformFXPrefab = fxResources.BeastSkillThunderRadiationHit2FX.gameObject;
        }
    }
}
