/*
 * Supplies the activation, projectile and hit-effect prefabs for this beast skill from
 * App.Instance's containers, with a beast-id switch between two variants.
 */
using UnityEngine;

/// <summary>
/// 비스트 스킬 : 번개가 위에서 내리침.
/// </summary>
public class ProjectileRes_Skill_ThunderDrop : ProjectileRes
{    
	public ProjectileRes_Skill_ThunderDrop()
	{
		var fxResources = App.Instance.FXElements;
		var projectileResources = App.Instance.ProjectilePlayerElements;

		// The activation effect is set once here and is left alone by the beast-id switch.
		ActiveFXPrefab = fxResources.BeastSkillThunderDropActiveFX.gameObject;
		ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThunderDrop;
		EndPerformFXPrefab = fxResources.BeastSkillThunderDropHitFX.gameObject;
	}

    /// <summary>
    /// Id 1000180 restores the constructor's pair, 1000181 selects the second projectile and hit
    /// effect together, and any other id changes nothing.
    /// </summary>
    public override void ChangeProjectilePrefabByBeastId(int beastId)
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        if (beastId == 1000180)
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThunderDrop;
            EndPerformFXPrefab = fxResources.BeastSkillThunderDropHitFX.gameObject;
        }

        if (beastId == 1000181)
        {
            ProjectilePrefab = projectileResources.ProjectilePlayer_Skill_ThunderDrop2;
            EndPerformFXPrefab = fxResources.BeastSkillThunderDropHit2FX.gameObject;
        }
    }
}
