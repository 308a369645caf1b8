/*
 * Supplies fixed activation, projectile and hit-effect prefabs for this beast skill from
 * App.Instance; this class has no beast-id override of its own.
 */
using UnityEngine;

/// <summary>
/// 비스트 스킬 : 돌 던지기
/// </summary>
public class ProjectileRes_Skill_ThrowRock : ProjectileRes
{
    public ProjectileRes_Skill_ThrowRock()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ActiveFXPrefab = fxResources.BeastSkillThrowRockActiveFX.gameObject;
        ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThrowRock;
        EndPerformFXPrefab = fxResources.BeastSkillThrowRockHitFX.gameObject;
    }
}
