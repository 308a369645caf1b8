/*
 * Pops a pooled damage effect and plays the hit sound at the projectile, then damages the first
 * wreck in a range centred on it and finishes without waiting. The effect and sound come before
 * the range check, so they play even on a miss.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamageByAttacker : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, attr.Player.transform.position.x, attr.AffectRange);
		
		playExplosionFX(resInfo, attr);
		playHitSFX(resInfo);
		
		sendDamageToWreckInRange(attr, rangeInfo);
		
		attr.OnActFinish();
		attr.OnActFinish = delegate() { };
		
		yield break;
	}
	private void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr)
	{
		Vector3 fxPos = attr.Player.transform.position;
		GameHost.BuildingDmgFXPool.PopObj(fxPos);
	}
	private void sendDamageToWreckInRange(ProjectileAttr attr, RangeXInfo rangeInfo)
	{
		BattleWreckGenerator wreckGatherer = GameHost.BattleWreckGenerator;
		
		float damageAmount = attr.AffectAmount;
		
		Wreck wreckInRange = wreckGatherer.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
		if ( wreckInRange != null )
		{
			Vector3 vecFxPos = attr.Player.transform.position;
			// Passes -1 as crit ratio plus a true flag and requests no reward; the owner is never
			// looked up here.
			GameHost.SendDamageToWreck(wreckInRange, vecFxPos, damageAmount, -1.0f, true);
		}
	}
}
