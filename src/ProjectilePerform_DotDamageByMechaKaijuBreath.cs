/*
 * Deals repeated damage to whatever wreck the owning beast is targeting, ticking AffectCount
 * times. ExecutePerform waits the optional start delay, runs DotDamageToWreck to completion as a
 * nested coroutine, and then fires and clears the finish callback. Each tick re-reads the owner's
 * target, lifts the effect position by the tick index, picks an effect pool by target kind, sends
 * damage and requests a reward for what landed.
 */
using UnityEngine;

public class ProjectilePerform_DotDamageByMechaKaijuBreath : ProjectilePerform {
    /// <summary> 메카카이쥬 전용 (지속 피해) </summary>
    public ProjectilePerform_DotDamageByMechaKaijuBreath() { }


    public override System.Collections.IEnumerator ExecutePerform(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr) {
        // A delay of zero or less skips the wait, so damage starts without pausing.
        if (kProjectileAttr.AffectDelay > 0) {
            yield return new WaitForSeconds(kProjectileAttr.AffectDelay);
        }

        /// <summary> 지속 피해 처리 </summary>
        yield return DotDamageToWreck(kProjectileAttr);

        // The callback is invoked after the damage coroutine ends. It is then replaced with an
        // empty action, so any later OnActFinish call does nothing.
        kProjectileAttr.OnActFinish();
        kProjectileAttr.OnActFinish = () => { };
    }

    /// <summary>
    /// 타워형 적에게 지속 피해를 줌.
    /// </summary>
    /// <param name="kProjectileAttr"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator DotDamageToWreck(ProjectileAttr kProjectileAttr) {
        Beast kProjectileOwnerBeast = kProjectileAttr.Owner.GetComponent<Beast>();

        int nEnemyCount = kProjectileAttr.AffectCount;
        float fDamage = kProjectileAttr.AffectAmount;

        float fAffectPeriod = kProjectileAttr.AffectPeriod;
        float fCriRatio = kProjectileAttr.CriRatio;
        Transform kPlayerTransform = kProjectileAttr.Player.transform;
        RewardChance rc = kProjectileAttr.RewardChance;

        /// <summary> 타워와 Contact한 적들의 수만큼 공격을 반복함 </summary>
        Wreck kTargetWreck = null;
        float fCri = -1;
        float fLandedDamageAmount = 0;
        ePawnState eState = ePawnState.Battle_Idle;
        Vector3 vecHitFxPos = Vector3.zero;

        for (int i = 0; i < nEnemyCount; i++) {
            // The target is read on every tick, so a retarget between ticks sends later hits to
            // the new wreck. A null or dead target ends the loop at once with no further wait, so
            // the finish callback follows immediately.
            kTargetWreck = kProjectileOwnerBeast.TargetWreck;
            if (kTargetWreck == null) break;

            eState = kTargetWreck.CurrentState;
            if (eState == ePawnState.Battle_Death) break;

            /// <summary> 몬스터가 타워를 타격하는 위치에서 
            /// 이펙트를 호출하도록 설정 </summary>
            vecHitFxPos = GetHitPosition(kTargetWreck, i);
            /// <summary> 보스일 경우 크리쳐 적용 </summary>
            fCri = -1;
            if (kProjectileOwnerBeast.hasCriticalChance) {
                fCri = fCriRatio;
            }

            // 히트 이펙트
            PlayHitFX(kTargetWreck, vecHitFxPos);

            // The reward below is based on this returned landed amount, not on the configured
            // AffectAmount.
            fLandedDamageAmount = GameHost.sendDamageToTargetWreck(
                kTargetWreck, vecHitFxPos, fDamage, fCri);

            /// <summary> 리워드 생성 요청 </summary>
            GameHost.RequestReward(rc, kProjectileOwnerBeast,
                kTargetWreck, fLandedDamageAmount, vecHitFxPos);

            /// <summary> 지속 대미지를 주기 위해 주기만큼 기다림 </summary>
            yield return new WaitForSeconds(fAffectPeriod);
        }
    }

    /// <summary>
    /// Raises the effect 1.2 units per tick: tick 0 gets +1.2 and tick 2 gets +3.6, so successive
    /// hits stack upward on the wreck.
    /// </summary>
    private Vector3 GetHitPosition(Wreck kTargetWreck, int nAffectIndex) {
        Vector3 vecHitFxPos = kTargetWreck.transform.position;
        vecHitFxPos.y += (1.2f * (nAffectIndex + 1));

        return vecHitFxPos;
    }

    private void PlayHitFX(Wreck kTargetWreck, Vector3 vecHitFxPos) {
        // Boss is tested first, so a boss that is also rock type still gets the building-type
        // effect; only non-boss rock types use the rock pool.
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
