/*
 * Same layout as the plain troop missile, but with the BySpace projectile prefab; no activation or
 * end effect prefab is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 지원병 탄환.
/// </summary>
public class ProjectileRes_Troop_Missile_BySpace : ProjectileRes
{    
    public ProjectileRes_Troop_Missile_BySpace()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ProjectilePrefab = projectileResources.ProjectilePlayer_Troop_Missile_BySpace;
        ActiveFXPrefab = null;
        EndPerformFXPrefab = null;
        SoundFileNames = new List<string>() { string.Empty };
    }
}
