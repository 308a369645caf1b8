/*
 * Fires BossGeneral missiles from one spawn. Initialize builds a projectile pool: index 0 uses the
 * front missile type and any other index the back type. Fire pops three missiles 0.3 seconds
 * apart, about 0.9 seconds in all, each carrying OneShotPower and the owner object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossGeneralMissileLauncher
{
    public ProjectilePool ProjectilePool { get; private set; }
    public float OneShotPower { get; set; }

    private Transform fireSpawn;
    private GameObject owner;

    public void Initialize(Transform fireSpawn, GameObject owner, int index)
    {
        this.fireSpawn = fireSpawn;
        this.owner = owner;
        this.initProjectilePool(index);
    }

    private void initProjectilePool(int index)
    {
        var parent = GameHost.Bind.Battle.WrecksProjectilePool;
        if (index == 0)
        {
            this.ProjectilePool = ProjectilePool.CreatePool(eProjectileType.BossGeneral_Missile, "BossGeneralMissilePool", parent, 6, 3);
        }
        else
        {
            this.ProjectilePool = ProjectilePool.CreatePool(eProjectileType.BossGeneral_Missile_Back, "BossGeneralMissileBackPool", parent, 6, 3);
        }
    }

    public IEnumerator Fire()
    {
        var count = 3;
        ProjectileAttr attr;
        ProjectilePlayer player;
        ProjectileRes res;

        for (int i = 0; i < count; i++)
        {
            // Resource and attributes always use the front missile type, whichever pool this
            // launcher owns. The attr gets this shot's power and owner before the pop.
            res = GameHost.ProjectileResFactory[eProjectileType.BossGeneral_Missile];
            attr = GameHost.GameDB.GetProjectileAttr(eProjectileType.BossGeneral_Missile);
            attr.AffectAmount = this.OneShotPower;
            attr.Owner = this.owner;
            player = this.ProjectilePool.PopObj(this.fireSpawn.position, res, attr);
            player.transform.rotation = new Quaternion(0, 0, 0, 0);

            App.Instance.Sound.Fx.Play(eSFX_Priority.Low, "Boss_1000_rocket_shoot");

            yield return new WaitForSeconds(0.3f);
        }
    }

}
