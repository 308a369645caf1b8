/*
 * Hits the span between the player and the target x at once: probs and troops in it are burst and
 * one wreck found there takes damage. After a short delay the end FX and hit sound play. The act
 * finishes once the result of attr.Player.IsFXPlaying has been yielded.
 */
using System.Collections;
using UnityEngine;

public class ProjectilePerform_BuckshotMissile : ProjectilePerform {
    public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr) {     
        var curPos = attr.Player.transform.position;
        // The range is pivoted at the player x with the x distance to the target as its length;
        // player x 10 and target x 40 give a length of 30.
        var totalDist = attr.TargetPosition.x - curPos.x;
        var originPos = attr.Player.transform.position;
        var attackRange = RangeCreator.GetRangeX(eRangePivot.Right, originPos.x, totalDist);

        GameHost.BurstProbInRange(attackRange, false, true);
        GameHost.BurstTroopInRange(attackRange, true, true, true);
        sendDamageToWreckInRange(attr, attackRange);

        StartCoroutine(playHitFXAndSFX(resInfo, attr));
        yield return attr.Player.IsFXPlaying();

        attr.OnActFinish();
        attr.OnActFinish = ()=>{};
    }

    IEnumerator playHitFXAndSFX(ProjectileRes resInfo, ProjectileAttr attr) {
        yield return new WaitForSeconds(0.10f);

        var endPos = attr.TargetPosition;
        // The hit FX is placed 4 units above the target position.
        endPos.y += 4f;
        GameHost.PlayFX(resInfo.EndPerformFXPrefab, endPos);
        playHitSFX(resInfo);
    }

    void sendDamageToWreckInRange(ProjectileAttr attr, RangeXInfo rangeInfo) {
        var checker = GameHost.BattleWreckGenerator;
        var amount = attr.AffectAmount;
        var wreck = checker.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
        
        if (wreck != null) {       
            var pos = attr.TargetPosition;
            var beast = attr.Owner.GetComponent<Beast>();

            // -1 is passed when the owner beast has no critical chance; otherwise attr.CriRatio is
            // used.
            var criRatio = -1f;
            if (beast.hasCriticalChance) {
                criRatio = attr.CriRatio;
            }

            var healthToBeastDealDamage = GameHost.SendDamageToWreck(wreck, pos, amount, criRatio, false);
            GameHost.RequestReward(attr.RewardChance, beast, wreck, healthToBeastDealDamage, pos);
        }
    }
}
