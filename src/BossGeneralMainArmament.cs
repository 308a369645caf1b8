/*
 * One BossGeneral cannon. Fire shows the muzzle effect and plays its sound, then waits a frame. If
 * a beast is found in range it damages the closest one; otherwise it plays an explosion at a
 * random point near the spawn.
 */
using System.Collections;
using UnityEngine;

public class BossGeneralMainArmament
{
    public float OneShotPower { get; set; }

    private Transform fireSpawn;
    private RangeXInfo fireRangeInfo;

    public void Initialize(Transform fireSpawn)
    {
        this.fireSpawn = fireSpawn;
        var fireRange = 20f;
        // The range covers 20 units from the spawn's x with a left pivot. It is fixed at
        // Initialize, so it does not follow later spawn movement.
        this.fireRangeInfo = RangeCreator.GetRangeX(eRangePivot.Left, fireSpawn.position.x, fireRange);
    }

    public IEnumerator Fire()
    {
        this.playFireFX();
        this.playFireSFX();

        yield return null;

        var beast = GameHost.BattleBeastGenerator.Finder.FindClosestBeast(this.fireRangeInfo.StartX, this.fireRangeInfo.EndX);
        if (beast != null)
        {
            GameHost.SendDamageToClosestAnyRoleBeast(this.fireRangeInfo, this.OneShotPower);
        }
        else
        {
            var emptySpace = this.getRandomEmptySpace();
            this.playExplosionFXToEmptySpace(emptySpace);
        }
    }

    private void playFireFX()
    {
        GameHost.Troop_GroundShootFXPool.PopObj(this.fireSpawn.position);
    }

    private void playFireSFX()
    {
        string sfx = "Boss_1000_rocket_cannon";
        App.Instance.Sound.Fx.Play(eSFX_Priority.Low, sfx);
    }

    private Vector3 getRandomEmptySpace()
    {
        var addedX = Random.Range(6.0f, 9.0f);
        var addedY = Random.Range(5f, 13f);
        var dir = -1;           // left

        Vector3 emptySpace;
        // addedY shifts x and addedX shifts y, so the point lands 5 to 13 units left of the spawn
        // and 6 to 9 units above it.
        emptySpace = new Vector3(this.fireSpawn.position.x + (addedY * dir), this.fireSpawn.position.y + addedX);

        return emptySpace;
    }

    private void playExplosionFXToEmptySpace(Vector3 emptySpace)
    {
        GameHost.TroopMissileShootFXPool.PopObj(emptySpace);
    }
}
