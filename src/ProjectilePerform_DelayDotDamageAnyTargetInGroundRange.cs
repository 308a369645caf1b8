/*
 * After AffectDelay, builds a range of AffectRange at the owner's x at that moment, plays the hit
 * sound once, and bursts probs and troops there. It then deals repeated ticks to one wreck in the
 * range. The finish callback fires after the ticks and the FX wait are done.
 */
using System.Collections;
using UnityEngine;

public class ProjectilePerform_DelayDotDamageAnyTargetInGroundRange : ProjectilePerform {
    public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr) {
        yield return new WaitForSeconds(attr.AffectDelay);

        // 딜레이 후 실제 실행위치
        var affectPosition = attr.Owner.transform.position.x;

        var rangeInfo = RangeCreator.GetRangeX(eRangePivot.Right, affectPosition, attr.AffectRange);
        playHitSFX(resInfo);

        GameHost.BurstProbInRange(rangeInfo, false, true);
        GameHost.BurstTroopInRange(rangeInfo, true, false, true);
        yield return dotDamageToWreck(resInfo, attr, rangeInfo);

        yield return attr.Player.IsFXPlaying();
        attr.OnActFinish();
        attr.OnActFinish = ()=>{};
    }

    void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr, Vector3 fxPos) {
        GameHost.PlayFX(resInfo.EndPerformFXPrefab, fxPos);
    }

    IEnumerator dotDamageToWreck(ProjectileRes resInfo, ProjectileAttr attr, RangeXInfo rangeInfo) {
        var wreck = GameHost.BattleWreckGenerator.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);

        if (wreck != null) {
            // Up to AffectCount ticks, each followed by an AffectPeriod wait including the last: 3
            // ticks with a period of 0.5 take 1.5 seconds.
            for (int i=0; i<attr.AffectCount; ++i) {
                // Stops early if the wreck has been destroyed, which Unity's null comparison
                // reports as null, or if it has entered Battle_Death.
                if (wreck == null || wreck.CurrentState == ePawnState.Battle_Death) {
                    break;
                }

                var fxPos = new Vector3();
                fxPos.x = wreck.transform.position.x;
                fxPos.y = attr.Player.transform.position.y;
                fxPos.z = 0;
                
                var beast = attr.Owner.GetComponent<Beast>();
                playExplosionFX(resInfo, attr, fxPos);            

                var criRatio = -1f;
                if (beast.hasCriticalChance) {
                    criRatio = attr.CriRatio;
                }
                
                var healthToBeastDealDamage = GameHost.SendDamageToWreck(attr.AffectAmount, criRatio, fxPos, false);    
                GameHost.RequestReward(attr.RewardChance, beast, wreck, healthToBeastDealDamage, fxPos);

                yield return new WaitForSeconds(attr.AffectPeriod);
            }
        }      
    }
}
