/*
 * Fires a missile volley for a troop. It makes one beast-attack check and plays one muzzle flash
 * and sound, then launches OneTimeAttackCount missiles 0.1 seconds apart, with the troop's power
 * split evenly among them.
 */
using UnityEngine;
using System.Collections;
using System;

public class TroopMissileAttack : ITroopAttack
{
    private Troop owner;
    private TroopAttackAttr ownerAttr;
    private float oneShotDamage;
    private Action<bool> reboundTroop;

    public TroopMissileAttack(Troop _troop, float _oneShotDamage, Action<bool> _reboundTroop, Action<FXDeactiveSelf> _locusSortingOrder)
    {
        this.owner = _troop;
        this.ownerAttr = this.owner.Attr;
        this.reboundTroop = _reboundTroop;
        this.oneShotDamage = _oneShotDamage;
        // A power of 120 over 4 missiles gives 30 each; with a count of zero the loop runs no
        // times, so the quotient is never used.
        this.oneShotDamage /= ownerAttr.OneTimeAttackCount;
    }

    public IEnumerator ExecuteAttack()
    {
        if (GameHost.AttemptAttackToBeast(owner) == false)
            yield break;

        GameHost.Troop_GroundShootFXPool.PopObj(this.ownerAttr.FireSpawnPos);
        owner.PlayShootSound();

        for (int i = 0; i < this.ownerAttr.OneTimeAttackCount; i++)
        {
            // Ends the volley if the troop died between missiles.
            if (owner.CurrentState == ePawnState.Battle_Death)
                yield break;

            reboundTroop(true);

            float force = UnityEngine.Random.Range(12.0f, 15.0f);
            float fireDirY = UnityEngine.Random.Range(0.175f, 0.75f);
            ProjectileAttr projAttr = GameHost.GameDB.GetProjectileAttr(eProjectileType.Troop_Missile);
            projAttr.AffectAmount = this.oneShotDamage;
            projAttr.Force = force;
            projAttr.Spread = UnityEngine.Random.Range(0.0f, 1.0f);
            // x is fixed at -1, so missiles always launch leftward with a random upward tilt,
            // whatever way the troop faces.
            projAttr.FireDir = new Vector2(-1, fireDirY);

            GameHost.Troop_MissileProjectilePool.PopObj(owner.Attr.FireSpawnPos, projAttr);

            yield return null;

            reboundTroop(false);
            yield return new WaitForSeconds(0.1f);
        }
        yield return null;
    }
}
