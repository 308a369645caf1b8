/*
 * Support-fire healer resources: its projectile prefab, no activation effect, the in-range heal FX
 * as the end effect, and one hit sound name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 지원포 스킬 : 체력 회복.
/// </summary>
public class ProjectileRes_SupportFire_Healer : ProjectileRes
{    
    public ProjectileRes_SupportFire_Healer()
    {        
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ProjectilePrefab = projectileResources.ProjectilePlayer_SupportFire_Healer;
        ActiveFXPrefab = null;
        EndPerformFXPrefab = fxResources.SupportFireHealInRangeFX.gameObject;
        SoundFileNames = new List<string>(){"Battle_Support_Healer_Skill_Hit"};
    }
}
