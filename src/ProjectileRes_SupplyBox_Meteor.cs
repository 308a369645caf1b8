/*
 * Supply-box meteor resources: the meteor projectile prefab, no activation effect, and
 * BuildingDamagedFX as the end effect, all taken from App.Instance's containers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 서플라이 박스 스킬 : 메테오.
/// </summary>
public class ProjectileRes_SupplyBox_Meteor : ProjectileRes
{    
    public ProjectileRes_SupplyBox_Meteor()
    {
        var fxResources = App.Instance.FXElements;
        var projectileResources = App.Instance.ProjectilePlayerElements;

        ProjectilePrefab = projectileResources.ProjectilePlayer_SupplyBox_Meteor;
        ActiveFXPrefab = null;
        EndPerformFXPrefab = fxResources.BuildingDamagedFX.gameObject;

        SoundFileNames = new List<string>(){ string.Empty };
    }
}
