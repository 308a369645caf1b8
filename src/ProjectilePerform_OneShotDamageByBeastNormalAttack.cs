/*
 * Handles a beast's normal-attack projectile in two paths. ExecutePerform damages the first wreck
 * in a range centred on the projectile and places effect, sound, damage and reward at a hit point
 * derived from the target x. ExtraExecutePerform only plays a ground-drop effect at the
 * projectile. Both fire the finish callback and end at once.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamageByBeastNormalAttack : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, attr.Player.transform.position.x, attr.AffectRange);
		
		sendDamageToWreckInRange(attr, resInfo, rangeInfo);
		
		attr.OnActFinish();
		attr.OnActFinish = delegate() { };
		
		yield break;
	}
	private void sendDamageToWreckInRange(ProjectileAttr attr, ProjectileRes res, RangeXInfo rangeInfo)
	{
		BattleWreckGenerator wreckGatherer = GameHost.BattleWreckGenerator;
		
		float damageAmount = attr.AffectAmount;
		// Crit ratio is always attr.CriRatio here, with no hasCriticalChance check.
		float criRatio = attr.CriRatio;
		
		Wreck wreckInRange = wreckGatherer.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
				
		if ( wreckInRange != null )
		{
			Vector3 fxPos = attr.Player.transform.position;

			// Starting from the projectile's y and z, x moves to the target x and is then shifted
			// back by the wreck's offset for that point: target x 20 with an offset of 3 gives x
			// 17.
			fxPos.x = attr.TargetPosition.x;
		
			float hitPosOffsetX = wreckInRange.GetHitPosOffsetX(fxPos);
			fxPos.x -= hitPosOffsetX;
			
			Beast owner = attr.Owner.GetComponent<Beast>();
			
			playHitFX(fxPos, wreckInRange);
			playHitSFX(res);
			
			float realDamage = GameHost.SendDamageToWreck(wreckInRange, fxPos, damageAmount, criRatio);
	
			GameHost.RequestReward(
				attr.RewardChance,
				owner, wreckInRange,
				realDamage, fxPos
			);
		}
	}
	private void playHitFX(Vector3 fxPos, Wreck wreck)
	{	
		// The boss check comes first, so boss wrecks get the building effect even if rock-typed.
		if ( wreck.AreYouBoss ) {
			GameHost.WreckDamagedByBuildingTypePool.PopObj(fxPos);
		}
		else if ( wreck.AreYouRockType ) {
			GameHost.WreckDamagedByRockTypePool.PopObj(fxPos);
		}
		else {
			GameHost.WreckDamagedByBuildingTypePool.PopObj(fxPos);
		}
	}
	/// <summary>
	/// Second entry point: no damage, only the ground effect, then the finish callback.
	/// </summary>
	public override IEnumerator ExtraExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		playGroundHitFX(attr);
		playGroundHitSFX();
		
		attr.OnActFinish();
		attr.OnActFinish = delegate() { };
		
		yield break;
	}
	private void playGroundHitFX(ProjectileAttr attr)
	{	
		Vector3 fxPos = attr.Player.transform.position;
		
		GameHost.BeastProjectileDropFXPool.PopObj(fxPos);
	}
	private void playGroundHitSFX()
	{
	}
}
