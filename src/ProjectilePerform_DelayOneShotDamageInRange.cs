/*
 * Waits AffectPeriod, then hits once around the projectile's current x position. It plays the end
 * FX, bursts probs and troops in the range, and damages at most one wreck found there, with a
 * reward request. It then yields on the player's FX state, runs the finish callback and swaps it
 * for an empty delegate, so a later invocation does nothing.
 */
using System.Collections;
using UnityEngine;

public class ProjectilePerform_DelayOneShotDamageInRange : ProjectilePerform {

	public override
	IEnumerator ExecutePerform( ProjectileRes resInfo, ProjectileAttr attr ) {

		yield return new WaitForSeconds(attr.AffectPeriod);

		float playerX = attr.Player.transform.position.x;
		// The range is centred on the x position read after the delay, not the launch position.
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, playerX, attr.AffectRange);

		playExplosionFX(resInfo, attr);
		GameHost.BurstProbInRange(rangeInfo, false, true);
		GameHost.BurstTroopInRange(rangeInfo, true, true, true);
		sendDamageToWreckInRange(attr, rangeInfo);
		yield return attr.Player.IsFXPlaying();
		attr.OnActFinish();
		attr.OnActFinish = (delegate() { });
	}

	void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr) {
		Vector3 pos = attr.Player.transform.position;
		GameHost.PlayFX(resInfo.EndPerformFXPrefab, pos);
	}

	void sendDamageToWreckInRange(ProjectileAttr attr, RangeXInfo rangeInfo) {
		BattleWreckGenerator generator = GameHost.BattleWreckGenerator;
		float damage = attr.AffectAmount;

		Wreck target = generator.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
		if (target != null) {
			Vector3 pos = target.transform.position;
			Beast attacker = attr.Owner.GetComponent<Beast>();
			// -1 is sent unless the attacking beast has critical chance.
			float criRatio = -1;
			if (attacker.hasCriticalChance) {
				criRatio = attr.CriRatio;
			}
			float realDamage = GameHost.SendDamageToWreck(target, pos, damage, criRatio);

			GameHost.RequestReward(attr.RewardChance, attacker, target, realDamage, pos);
		}
	}
}
