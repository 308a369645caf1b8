/*
 * Deals one hit to the first wreck found in a range centred on the projectile, with an explosion
 * effect, hit sound and reward request. ExecutePerform builds the range, runs the damage step
 * synchronously and calls the finish callback before ending, so nothing is awaited.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamage : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, attr.Player.transform.position.x, attr.AffectRange);
		
		sendDamageToWreckInRange(attr, resInfo, rangeInfo);
		
		attr.OnActFinish();
		attr.OnActFinish = delegate() { };
		
		yield break;
	}
	private void playExplosionFX(ProjectileAttr attr, ProjectileRes resInfo, Vector3 fxPos)
	{
		GameHost.PlayFX(resInfo.EndPerformFXPrefab, fxPos);
	}
	private void sendDamageToWreckInRange(ProjectileAttr attr, ProjectileRes resInfo, RangeXInfo rangeInfo)
	{
		BattleWreckGenerator wreckGatherer = GameHost.BattleWreckGenerator;
		
		float damageAmount = attr.AffectAmount;
		
		// When no wreck lies in the range, no effect, sound, damage or reward happens, but the
		// finish callback still fires.
		Wreck wreckInRange = wreckGatherer.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
		if ( wreckInRange != null ) 
		{
			Beast owner = attr.Owner.GetComponent<Beast>();
		
			// criRatio stays -1 unless the owning Beast has critical chance, in which case
			// attr.CriRatio is passed on.
			float criRatio = -1.0f;
			if ( owner.hasCriticalChance ) {
				criRatio = attr.CriRatio;
			}
			
			Vector3 fxPos = attr.Player.transform.position;
			// The effect sits 2 units left of the wreck at the projectile's height: a wreck at x
			// 30 gives x 28.
			fxPos.x = wreckInRange.transform.position.x - 2.0f;
			playExplosionFX(attr, resInfo, fxPos);
			
			playHitSFX(resInfo);
			
			float realDamage = GameHost.SendDamageToWreck(wreckInRange, fxPos, damageAmount, criRatio);
			
			GameHost.RequestReward(
				attr.RewardChance,
				owner, wreckInRange,
				realDamage, fxPos
			);
		}
	}	
}
