/*
 * Area hit for a dropped fire projectile: plays the end effect at the projectile, bursts probs and
 * troops within a range centred on it, then damages the first wreck in that range and finishes
 * without waiting.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamageInRangeByDropFire : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, attr.Player.transform.position.x, attr.AffectRange);
		
		playExplosionFX(resInfo, attr);
		
		GameHost.BurstProbInRange(rangeInfo, false, true);
		GameHost.BurstTroopInRange(rangeInfo);
		
		sendDamageToWreckInRange(attr, rangeInfo);
		
		attr.OnActFinish();
		attr.OnActFinish = delegate() { };
		
		yield break;
	}
	private void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr)
	{
		Vector3 fxPos = attr.Player.transform.position;
		GameHost.PlayFX(resInfo.EndPerformFXPrefab, fxPos);
	}
	private void sendDamageToWreckInRange(ProjectileAttr attr, RangeXInfo rangeInfo)
	{
		BattleWreckGenerator wreckGatherer = GameHost.BattleWreckGenerator;
		
		float damageAmount = attr.AffectAmount;
		Wreck wreckInRange = wreckGatherer.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
		if ( wreckInRange != null )
		{
			Vector3 fxPos = wreckInRange.transform.position;
			// The damage point is 2.5 units above the wreck's origin: a wreck at y 1 gives 3.5.
			fxPos.y += 2.5f;
			// Passes -1 with a true flag and requests no reward; the owner is not read.
			GameHost.SendDamageToWreck(wreckInRange, fxPos, damageAmount, -1.0f, true);
		}
	}
}
