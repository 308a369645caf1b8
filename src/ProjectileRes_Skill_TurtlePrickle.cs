/*
 * Supplies the projectile and end-effect prefabs for this beast skill, with no activation effect,
 * from App.Instance's containers; a beast-id switch picks one of two variants.
 */
using UnityEngine;

/// <summary>
/// 비스트 스킬.
/// </summary>
public class ProjectileRes_Skill_TurtlePrickle : ProjectileRes
{    
    public ProjectileRes_Skill_TurtlePrickle()
	{
		var fxResources = App.Instance.FXElements;
		var projectileResources = App.Instance.ProjectilePlayerElements;

        ActiveFXPrefab = null;
		ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_TurtlePrickle;
		EndPerformFXPrefab = fxResources.BeastSkillThunderDropHitFX.gameObject; 
	}

    /// <summary>
    /// The end effect reuses the ThunderDrop hit FX: 1000240 keeps the first pair, 1000241 moves to
    /// the second projectile and ThunderDropHit2FX, and other ids change nothing.
    /// </summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        if (beastId == 1000240)
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_TurtlePrickle;
            EndPerformFXPrefab = fxResources.BeastSkillThunderDropHitFX.gameObject;
        }

        if(beastId == 1000241)
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_TurtlePrickle2;
            EndPerformFXPrefab = fxResources.BeastSkillThunderDropHit2FX.gameObject;
        }
    }
}
