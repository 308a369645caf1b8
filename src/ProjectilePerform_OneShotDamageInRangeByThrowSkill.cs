/*
 * Area hit for a thrown projectile: bursts probs and troops in a range centred on it, then damages
 * the first wreck in range, with the end effect and damage point near the wreck, and fires the
 * finish callback at once. No effect plays when the range holds no wreck.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamageInRangeByThrowSkill : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, attr.Player.transform.position.x, attr.AffectRange);
		
		GameHost.BurstProbInRange(rangeInfo, false, true);
		GameHost.BurstTroopInRange(rangeInfo);
		
		sendDamageToWreckInRange(attr, resInfo, rangeInfo);
		
		attr.OnActFinish();
		attr.OnActFinish = delegate() { };
		
		yield break;
	}
	private void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr, Vector3 fxPos)
	{
		GameHost.PlayFX(resInfo.EndPerformFXPrefab, fxPos);
	}
	private void sendDamageToWreckInRange(ProjectileAttr attr, ProjectileRes res, RangeXInfo rangeInfo)
	{
		BattleWreckGenerator wreckGatherer = GameHost.BattleWreckGenerator;
		
		float damageAmount = attr.AffectAmount;
		Wreck wreckInRange = wreckGatherer.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
		
		if ( wreckInRange != null )
		{
			Vector3 wreckPos = wreckInRange.transform.position;
			// The point is 2 units left of the wreck and 2 below the projectile: wreck x 30 with
			// projectile y 6 gives (28, 4).
			wreckPos.x -= 2.0f;
			wreckPos.y = attr.Player.transform.position.y - 2.0f;
			
			// Only an owner brings a crit ratio and a reward; without one the effect still plays
			// and damage uses the shorter overload.
			if ( attr.Owner != null ) {
				Beast owner = attr.Owner.GetComponent<Beast>();
		
				float criRatio = -1.0f;
				if ( owner.hasCriticalChance ) {
					criRatio = attr.CriRatio;
				}
			
				playExplosionFX(res, attr, wreckPos);
			
				float realDamage = GameHost.SendDamageToWreck(wreckInRange, wreckPos, damageAmount, criRatio);
			
				GameHost.RequestReward(
					attr.RewardChance,
					owner, wreckInRange,
					realDamage, wreckPos
				);
			}
			else {
				playExplosionFX(res, attr, wreckPos);
				
				GameHost.SendDamageToWreck(wreckInRange, wreckPos, damageAmount);
			}
		}
	}
}
