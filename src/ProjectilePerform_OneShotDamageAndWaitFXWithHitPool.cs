/*
 * Damages the first wreck in a range centred on the projectile and pops a pooled hit effect chosen
 * by wreck type. It then plays the hit sound and yields on the player's FX before the finish
 * callback. The hit sound plays whether or not a wreck was found.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamageAndWaitFXWithHitPool : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, attr.Player.transform.position.x, attr.AffectRange);
		
		sendDamageToWreckInRange(attr, rangeInfo);
		
		playHitSFX(resInfo);
		
		yield return attr.Player.IsFXPlaying();
		
		attr.OnActFinish();
		attr.OnActFinish = delegate() { };
	}
	private void sendDamageToWreckInRange(ProjectileAttr attr, RangeXInfo rangeInfo)
	{
		BattleWreckGenerator wreckGatherer = GameHost.BattleWreckGenerator;
		
		float damageAmount = attr.AffectAmount;
		
		Wreck wreckInRange = wreckGatherer.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
		if ( wreckInRange != null ) 
		{
			Vector3 fxPos = attr.Player.transform.position;
			
			Beast owner = attr.Owner.GetComponent<Beast>();
			
			float criRatio = -1.0f;
			if ( owner.hasCriticalChance ) {
				criRatio = attr.CriRatio;
			}
			
			// Boss is checked first, so a wreck flagged both boss and rock gets the building-type
			// effect; only non-boss rock wrecks use the rock pool, all others the building pool.
			if ( wreckInRange.AreYouBoss ) {
				GameHost.WreckDamagedByBuildingTypePool.PopObj(fxPos);
			}
			else if ( wreckInRange.AreYouRockType ) {
				GameHost.WreckDamagedByRockTypePool.PopObj(fxPos);
			}
			else {
				GameHost.WreckDamagedByBuildingTypePool.PopObj(fxPos);
			}
			
			
			// Effect, damage and reward share the projectile position.
			float realDamage = GameHost.SendDamageToWreck(wreckInRange, fxPos, damageAmount, criRatio);
			
			GameHost.RequestReward(
				attr.RewardChance,
				owner, wreckInRange,
				realDamage, fxPos
			);
		}
	}	
}
