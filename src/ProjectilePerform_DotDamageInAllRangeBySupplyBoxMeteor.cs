using UnityEngine;

public class ProjectilePerform_DotDamageInAllRangeBySupplyBoxMeteor : ProjectilePerform {
    /// <summary> 스킬 - 메테오 폭격(지속 피해) </summary>
    public ProjectilePerform_DotDamageInAllRangeBySupplyBoxMeteor() { }


    /// <summary>
    /// Order: set the range, burst props and troops, run the damage ticks, yield on the player's
    /// effect, then a single OnActFinish.
    /// </summary>
    public override System.Collections.IEnumerator ExecutePerform(
        ProjectileRes resInfo, ProjectileAttr attr) {
        float fTargetX = attr.TargetPosition.x;

        /// <summary> 수평 범위 계산 </summary>
        RangeXInfo rangeInfo;
        // With an owner the range pivots Right at the target x; without one it is centred on it.
        if (attr.Owner != null)
            rangeInfo = RangeCreator.GetRangeX(eRangePivot.Right,
                fTargetX, attr.AffectRange, null);
        else /// <summary> 대기 주둔병때문 </summary>
            rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center,
                fTargetX, attr.AffectRange, null);

        // The team flag is only whether an owner exists; both bursts use it.
        bool isOwnerTeam = attr.Owner != null;

        /// <summary> 범위 내 에너미를 폭발로 격리 시킴 </summary>
        GameHost.BurstProbInRange(rangeInfo, false, isOwnerTeam);
        /// <summary> 범위 내 에너미를 폭발로 격리 시킴 </summary>
        GameHost.BurstTroopInRange(rangeInfo, true, true, isOwnerTeam);

        /// <summary> 지속 피해 처리 </summary>
        yield return dotDamageToWreck(resInfo, attr, rangeInfo);

        // Yields on the player's IsFXPlaying result before finishing, so OnActFinish can come
        // later than the last tick.
        yield return attr.Player.IsFXPlaying();

        attr.OnActFinish();
        attr.OnActFinish = () => { };

        yield break;
    }

    /// <summary>
    /// 지건형(Wreck) 대상만을 공격하지만 무조건 타워를 선택함.
    /// </summary>
    /// <param name="resInfo">발사체 리소스 정보</param>
    /// <param name="attr">발사체 속성</param>
    /// <param name="rangeInfo">수평 범위</param>
    private System.Collections.IEnumerator dotDamageToWreck(ProjectileRes resInfo, ProjectileAttr attr,
        RangeXInfo rangeInfo) {
        /// <summary> 범위 내에 있는 타워(Wreck)를 가져옴 </summary>
        Wreck kWreck = GameHost.BattleWreckGenerator.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
        // The wreck is looked up once, and later ticks keep hitting it even if another wreck
        // enters range. With none in range no tick runs, and there is no padding wait after a
        // death.
        if (kWreck != null) {
            Beast kSendAttackBeast = null;
            if (attr.Owner != null) {
                kSendAttackBeast = attr.Owner.GetComponent<Beast>();
                // Owner branch: the crit ratio applies only when the owner has critical chance,
                // and each hit requests a reward.
                for (int i = 0; i < attr.AffectCount; i++) {
                    /// <summary> 죽지 않을 경우 공격을 반복함 </summary>
                    if (kWreck.CurrentState != ePawnState.Battle_Death) {
                        Vector3 vecHitFxPos = kWreck.transform.position;
                        /// <summary> 히트 FX </summary>
                        GameHost.BuildingDmgFXPool.PopObj(vecHitFxPos);
                        playHitSFX(resInfo);

                        float fCriticalDamageRatio = -1;
                        if (kSendAttackBeast.hasCriticalChance) {
                            fCriticalDamageRatio = attr.CriRatio;
                        }
                        float fDamage = GameHost.SendDamageToWreck(attr.AffectAmount,
                            fCriticalDamageRatio,
                            vecHitFxPos);
                        GameHost.RequestReward(attr.RewardChance, kSendAttackBeast,
                            kWreck, fDamage, vecHitFxPos);

                        /// <summary> 지속 피해를 주기 위해 주기만큼 대기 </summary>
                        yield return new WaitForSeconds(attr.AffectPeriod);
                    }
                    else {
                        /// <summary> 이미 대상이 죽었으면 반복문을 나감 </summary>
                        break;
                    }
                }
            }
            else {/// <summary> 대기 주둔 오너의 특별 처리 </summary>
                // Owner-less branch: no critical (-1), no reward request, and the extra true flag
                // on the damage call.
                for (int i = 0; i < attr.AffectCount; i++) {
                    /// <summary> 죽지 않을 경우 공격을 반복함 </summary>
                    if (kWreck.CurrentState != ePawnState.Battle_Death) {
                        playHitSFX(resInfo);
                        Vector3 vecHitFxPos = kWreck.transform.position;
                        /// <summary> 히트 FX </summary>
                        GameHost.BuildingDmgFXPool.PopObj(vecHitFxPos);

                        GameHost.SendDamageToWreck(attr.AffectAmount, -1, vecHitFxPos, true);
                        /// <summary> 지속 피해를 주기 위해 주기만큼 대기 </summary>
                        yield return new WaitForSeconds(attr.AffectPeriod);
                    }
                    else {
                        /// <summary> 이미 대상이 죽었으면 반복문을 나감 </summary>
                        break;
                    }
                }
            }
        }
    }
}
