/*
 * Support-fire drop-fire resources: its projectile prefab, no activation effect, and the drop-fire
 * explosion FX as the end effect, read from App.Instance's containers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 지원포 스킬 : 불의 구.
/// </summary>
public class ProjectileRes_SupportFire_DropFire : ProjectileRes
{    
    public ProjectileRes_SupportFire_DropFire()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ProjectilePrefab = projectileResources.ProjectilePlayer_SupportFire_DropFire;
        ActiveFXPrefab = null;
        EndPerformFXPrefab = fxResources.SupportFireDropFireExpFX.gameObject;
        SoundFileNames = new List<string>() { string.Empty };
    }
}
