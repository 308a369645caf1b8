/*
 * Deals a set number of timed hits to whatever wreck the owning beast targets, after a positive
 * start delay. Attribute values are copied into locals once, but the target is reread from the
 * beast on each pass. So hits follow a retargeting beast and stop when it has no target or that
 * target is dead. Each hit picks a pooled impact effect by wreck kind, sends damage, requests a
 * reward with the returned damage and waits AffectPeriod. Afterwards the finish callback runs and
 * is replaced by an empty delegate.
 */
using System.Collections;
using UnityEngine;

public class ProjectilePerform_DotDamageByBeastNormalAttack : ProjectilePerform
{
    public override IEnumerator ExecutePerform(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr)
    {
        float fHitDelay = kProjectileAttr.AffectDelay;
        // A zero or negative delay skips the wait.
        if (fHitDelay > 0) {
            yield return new WaitForSeconds(fHitDelay);
        }

        yield return DotDamageToWreck(kProjectileAttr);

        kProjectileAttr.OnActFinish();
        kProjectileAttr.OnActFinish = (delegate () { });
    }

    IEnumerator DotDamageToWreck(ProjectileAttr kProjectileAttr)
    {
        Beast kBeast                        = kProjectileAttr.Owner.GetComponent<Beast>();
        int nAffectCount                    = kProjectileAttr.AffectCount;
        float fAffectAmount                 = kProjectileAttr.AffectAmount;
        float fAffectPeriod                 = kProjectileAttr.AffectPeriod;
        float fCriRatio                     = kProjectileAttr.CriRatio;
        Transform kProjectileTransform      = kProjectileAttr.Player.transform;
        RewardChance kProjectileRewardChance = kProjectileAttr.RewardChance;

        Wreck kTargetWreck = null;
        float fCriRatio_Applied = -1;
        float fDamage = 0;
        ePawnState ePawnState = ePawnState.Battle_Idle;
        Vector3 kHitFXPos = Vector3.zero;

        for (int i = 0; i < nAffectCount; i++)
        {
            kTargetWreck = kBeast.TargetWreck;
            if (kTargetWreck == null) {
                break;
            }

            ePawnState = kTargetWreck.CurrentState;
            if (ePawnState == ePawnState.Battle_Death) {
                break;
            }

            kHitFXPos = GetHitPosition(kTargetWreck, kProjectileTransform);

            // Reset on every pass, so a ratio from an earlier hit is never carried into a hit
            // where the beast lacks critical chance.
            fCriRatio_Applied = -1;
            if (kBeast.hasCriticalChance) {
                fCriRatio_Applied = fCriRatio;
            }

            PlayHitFX(kTargetWreck, kHitFXPos);

            // 데미지 == 실제 사용한 default damage 를 담고 있다.
            fDamage = GameHost.sendDamageToTargetWreck(
                kTargetWreck, kHitFXPos, fAffectAmount, fCriRatio_Applied);

            GameHost.RequestReward(kProjectileRewardChance, kBeast, kTargetWreck, fDamage, kHitFXPos);

            yield return new WaitForSeconds(fAffectPeriod);
        }
    }

    /// <summary>
    /// Keeps the wreck's x and z and takes the projectile's y. A wreck at (10, 0, 0) hit by a
    /// projectile at height 3 gives (10, 3, 0).
    /// </summary>
    Vector3 GetHitPosition(Wreck kTargetWreck, Transform kProjectileTransform)
    {
        Vector3 kTargetWreckPos = kTargetWreck.transform.position;
        kTargetWreckPos.y = kProjectileTransform.position.y;

        return kTargetWreckPos;
    }

    void PlayHitFX(Wreck kTargetWreck, Vector3 vecHitFxPos)
    {
        // Boss is tested first, so a boss that is also rock type still uses the building-type
        // pool. Only non-boss rock wrecks get the rock pool.
        if (kTargetWreck.AreYouBoss) {
            GameHost.WreckDamagedByBuildingTypePool.PopObj(vecHitFxPos);
        }
        else if (kTargetWreck.AreYouRockType) {
            GameHost.WreckDamagedByRockTypePool.PopObj(vecHitFxPos);
        }
        else {
            GameHost.WreckDamagedByBuildingTypePool.PopObj(vecHitFxPos);
        }
    }
}
