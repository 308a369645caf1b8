/*
 * Support-fire attacker resources: its projectile prefab, no activation effect, BuildingDamagedFX
 * as the end effect, and two hit sound names.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 지원포 스킬 : 공격력 증가 바운스.
/// </summary>
public class ProjectileRes_SupportFire_Attacker : ProjectileRes
{    
    public ProjectileRes_SupportFire_Attacker()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ProjectilePrefab = projectileResources.ProjectilePlayer_SupportFire_Attacker;
        ActiveFXPrefab = null;
        EndPerformFXPrefab = fxResources.BuildingDamagedFX.gameObject;

        // This class only supplies the two names; whatever plays them decides which one is used.
        SoundFileNames = new List<string>(){     "Battle_Support_Attacker_SkillHit_01"
                                               , "Battle_Support_Attacker_SkillHit_02"
                                             };
    }
}
