/*
 * After an optional start delay and a hit sound, hits the owning beast's target wreck repeatedly.
 * Each hit plays the end FX at the projectile, sends AffectAmount damage and requests a reward.
 * Afterwards the finish callback runs and is replaced by an empty delegate.
 */
using System.Collections;
using UnityEngine;

public class ProjectilePerform_DotDamage : ProjectilePerform {

	public override
	IEnumerator ExecutePerform( ProjectileRes resInfo, ProjectileAttr attr ) {

		if (attr.AffectDelay != 0) {
			yield return new WaitForSeconds(attr.AffectDelay);
		}

		playHitSFX(resInfo);

		yield return dotDamageToWreck(resInfo, attr);

		attr.OnActFinish();
		attr.OnActFinish = (delegate() { });
	}

	void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr) {
		Vector3 pos = attr.Player.transform.position;
		GameHost.PlayFX(resInfo.EndPerformFXPrefab, pos);
	}

	IEnumerator dotDamageToWreck(ProjectileRes resInfo, ProjectileAttr attr) {
		Beast owner = attr.Owner.GetComponent<Beast>();
		// The target is reread on each pass. With AffectCount 3 and AffectPeriod 0.5, up to three
		// hits land, each followed by a 0.5s wait. The loop ends early once the target is null or
		// dead.
		for (int i = 0; i < attr.AffectCount; i++) {
			if (owner.TargetWreck == null) {
				break;
			}
			if (owner.TargetWreck.CurrentState == ePawnState.Battle_Death) {
				break;
			}

			Vector3 pos = attr.Player.transform.position;
			playExplosionFX(resInfo, attr);
			float criRatio = -1;
			if (owner.hasCriticalChance) {
				criRatio = attr.CriRatio;
			}
			float realDamage = GameHost.SendDamageToWreck(attr.AffectAmount, criRatio, pos);

			GameHost.RequestReward(attr.RewardChance, owner, owner.TargetWreck, realDamage, pos);

			yield return new WaitForSeconds(attr.AffectPeriod);
		}
	}
}
