/*
 * Supplies the prefabs for this beast skill from the FX and player-projectile containers on
 * App.Instance, so App.Instance must exist before construction; the projectile can later be
 * swapped per beast id.
 */
using UnityEngine;

/// <summary>
/// 비스트 스킬 : 강력한 주먹 '비스트별 타입 체크는 하지 않았다. 사전역할.'
/// </summary>
public class ProjectileRes_Skill_StrongFist : ProjectileRes
{    
    public ProjectileRes_Skill_StrongFist()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        // ActiveFXPrefab stays null for this skill.
        ActiveFXPrefab = null;
        ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_StrongFist;
        EndPerformFXPrefab = fxResources.WreckDamagedByBeastSkillFX.gameObject		;		
    }

    /// <summary>
    /// Only ProjectilePrefab changes here: EndPerformFXPrefab keeps the constructor's value for
    /// both ids, and any other id leaves everything as it is.
    /// </summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        if (beastId == 1000130)
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_StrongFist;

        if( beastId == 1000131 )
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_StrongFist2;
    }
}
