/*
 * Bursts troops in a horizontal range around the owning beast, then hits the owner's target wreck
 * AffectCount times, waiting AffectPeriod between hits. ExecutePerform runs the delay, the burst,
 * the damage coroutine and the finish callback strictly in that order. When the target is lost
 * early, the leftover ticks are waited out, so the whole act lasts AffectCount × AffectPeriod
 * after the burst either way. Hit effects are placed at the wreck's horizontal position but at the
 * height of the attribute's Player.
 */
using UnityEngine;

public class ProjectilePerform_DotDamageByThunderRadiation : ProjectilePerform {
    /// <summary> 번개인간 - 전격 방사(지속 피해) </summary>
    public ProjectilePerform_DotDamageByThunderRadiation() { }


    public override System.Collections.IEnumerator ExecutePerform(
        ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr) {

        // The owner's Beast is fetched before any waiting and is handed to both the burst and the
        // damage loop.
        Beast kProjectileOwnerBeast = kProjectileAttr.Owner.GetComponent<Beast>();
        if (kProjectileAttr.AffectDelay > 0) {
            yield return new WaitForSeconds(kProjectileAttr.AffectDelay);
        }

        // Runs once, before the first damage tick.
        BurstAroundTroops(kProjectileAttr, kProjectileOwnerBeast);

        /// <summary> 지속 피해 처리 </summary>
        yield return DotDamageToWreck(kProjectileAttr, kProjectileOwnerBeast);

        kProjectileAttr.OnActFinish();
        // The empty replacement keeps a second OnActFinish call from repeating the finish work.
        kProjectileAttr.OnActFinish = () => { };
    }

    /// <summary>
    /// 전체 피아를 격리 시킴
    /// </summary>
    /// <param name="kProjectileAttr"></param>
    /// <param name="kProjectileOwnerBeast"></param>
    private void BurstAroundTroops(ProjectileAttr kProjectileAttr, Beast kProjectileOwnerBeast) {
        // The range is centred on the owner's x at the moment of the burst and sized by
        // AffectRange.
        float aroundX = kProjectileOwnerBeast.transform.position.x;

        RangeXInfo aroundRangeX = RangeCreator.GetRangeX(eRangePivot.Center,
            aroundX, kProjectileAttr.AffectRange, null);

        {/// <summary> 피아가 섞일 가능성이 낮은 폭발에 기본값으로 사용되는 조건들 </summary>
            bool isEnemyDamaged = true;
            {/// <summary> 폭발 이펙트가 실제로 타겟 병사를 죽임 </summary>
                bool isRealHit = true;

                GameHost.BurstTroopInRange(aroundRangeX, isEnemyDamaged, isRealHit, true);
            }
        }
    }

    /// <summary>
    /// 타워형 적에게 지속 피해를 줌.
    /// </summary>
    /// <param name="kProjectileAttr"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator DotDamageToWreck(
        ProjectileAttr kProjectileAttr, Beast kProjectileOwnerBeast) {

        Transform kPlayerTransform = kProjectileAttr.Player.transform;

        int nAffectCount = kProjectileAttr.AffectCount;
        float fAffectAmount = kProjectileAttr.AffectAmount;

        float fAffectPeriod = kProjectileAttr.AffectPeriod;
        float fCriRatio = kProjectileAttr.CriRatio;
        RewardChance rc = kProjectileAttr.RewardChance;

        /// <summary> 타워와 Contact한 적들의 수만큼 공격을 반복함 </summary>
        Wreck kTargetWreck = null;
        bool isTargetLoss = false;
        float fCri = -1;
        float fLandedDamageAmount = 0;
        float fTotalLeftTime = 0;
        ePawnState eState = ePawnState.Battle_Idle;
        Vector3 vecHitFxPos = Vector3.zero;

        for (int i = 0; i < nAffectCount; i++) {
            // The owner's target is checked on each tick, so hits follow a retarget.
            kTargetWreck = kProjectileOwnerBeast.TargetWreck;
            if (kTargetWreck == null) {
                isTargetLoss = true;
                // Remaining time for the ticks not played. For example, with AffectCount 4 and
                // AffectPeriod 1.0, a loss at i = 1 after 1 s waited gives 3 s more, for 4 s
                // total, matching a full run.
                fTotalLeftTime = (nAffectCount - i/*목표물 때린 횟수*/)
                    * fAffectPeriod;
                break;
            }

            eState = kTargetWreck.CurrentState;
            if (eState == ePawnState.Battle_Death) {
                isTargetLoss = true;
                fTotalLeftTime = (nAffectCount - i/*목표물 때린 횟수*/)
                    * fAffectPeriod;
                break;
            }

            vecHitFxPos = GetHitPosition(kTargetWreck, kPlayerTransform);
            /// <summary> 보스일 경우 크리쳐 적용 </summary>
            fCri = -1;
            // No critical chance on the owner means -1 is sent; otherwise CriRatio is sent.
            if (kProjectileOwnerBeast.hasCriticalChance) {
                fCri = fCriRatio;
            }

            // 히트 이펙트
            PlayHitFX(kTargetWreck, vecHitFxPos);

            // The landed amount returned here, not AffectAmount, feeds the reward request.
            fLandedDamageAmount = GameHost.sendDamageToTargetWreck(
                kTargetWreck, vecHitFxPos, fAffectAmount, fCri);

            /// <summary> 리워드 생성 요청 </summary>
            GameHost.RequestReward(rc, kProjectileOwnerBeast,
                kTargetWreck, fLandedDamageAmount, vecHitFxPos);

            /// <summary> 지속 대미지를 주기 위해 주기만큼 기다림 </summary>
            yield return new WaitForSeconds(fAffectPeriod);
        }
        // True only after an early break; a full run has already waited every period.
        if (isTargetLoss) {
            yield return new WaitForSeconds(fTotalLeftTime);
        }
    }

    private Vector3 GetHitPosition(Wreck kTargetWreck, Transform kProjectileTransform) {
        Vector3 vecHitFxPos = kTargetWreck.transform.position;
        // The wreck's x and z are kept, but the height comes from the transform passed in, which
        // DotDamageToWreck takes from the attribute's Player.
        vecHitFxPos.y = kProjectileTransform.position.y;

        return vecHitFxPos;
    }

    private void PlayHitFX(Wreck kTargetWreck, Vector3 vecHitFxPos) {
        // Boss is tested before rock type, so a rock-type boss gets the building-type effect.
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
