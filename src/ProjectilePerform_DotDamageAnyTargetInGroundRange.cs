/*
 * Builds a range from the owner's x with a Right pivot, then bursts probs and the air and rock
 * troops inside it. It then repeatedly hits the one wreck found in that range at the start. Each
 * hit rolls critical chance from the owner's stats, plays the end FX at the wreck's x and the
 * projectile's height, sends damage and requests a reward. It then yields on the player's FX
 * state, runs the finish callback and clears it.
 */
using System.Collections;
using UnityEngine;

public class ProjectilePerform_DotDamageAnyTargetInGroundRange
    : ProjectilePerform
{

    public override IEnumerator ExecutePerform(
        ProjectileRes resInfo, ProjectileAttr attr)
    {

        float playerPosX = attr.Owner.transform.position.x;
        RangeXInfo rangeInfo = RangeCreator.GetRangeX(
            eRangePivot.Right,
            playerPosX, 
            attr.AffectRange);

        playHitSFX(resInfo);

        GameHost.BurstProbInRange(rangeInfo, /*searchOnlyGround:*/ false, true);
        GameHost.BurstTroopInRange(rangeInfo, /*searchAir:*/true, /*searchGround*/false, /*searchRock*/true);

        yield return dotDamageToWreck(resInfo, attr, rangeInfo);

        yield return attr.Player.IsFXPlaying();

        attr.OnActFinish();
        attr.OnActFinish = (delegate () { });

    }

    void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr, Vector3 fxPos)
    {
        GameHost.PlayFX(resInfo.EndPerformFXPrefab, fxPos);
    }

    IEnumerator dotDamageToWreck(
        ProjectileRes resInfo, ProjectileAttr attr, RangeXInfo rangeInfo)
    {
        Wreck target = GameHost.BattleWreckGenerator.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
        // With no wreck in range, no hit is dealt, but the bursts have already happened and the FX
        // wait still follows.
        if (target == null) {
            yield break;
        }

        // Unlike the beast-target variants, the wreck is fixed for the whole loop and is not
        // reread from the owner.
        for (int i = 0; i < attr.AffectCount; i++) {
            if (target == null) {
                break;
            }
            if (target.CurrentState == ePawnState.Battle_Death) {
                break;
            }

            Vector3 pos = new Vector3();
            pos.x = target.transform.position.x; pos.y = attr.Player.transform.position.y; pos.z = 0;

            Beast owner = attr.Owner.GetComponent<Beast>();

            playExplosionFX(resInfo, attr, pos);
            float criRatio = -1;
            // Random.value lies in 0..1, so a CriChance of 0.25 makes about a quarter of the hits
            // critical. The roll is made again for each hit.
            if (owner.Stat.CriChance > Random.value) {
                criRatio = attr.CriRatio;
            }
            float realDamage = GameHost.SendDamageToWreck(attr.AffectAmount, criRatio, pos);

            GameHost.RequestReward(attr.RewardChance, owner, target, realDamage, pos);

            yield return new WaitForSeconds(attr.AffectPeriod);
        }
    }
}
