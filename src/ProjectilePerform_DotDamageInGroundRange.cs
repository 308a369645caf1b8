/*
 * Applies repeated damage to the owner's target wreck after bursting probs and troops in the span
 * between the owner and its target x. ExecutePerform builds that span, plays the hit sound,
 * bursts, runs dotDamageToWreck tick by tick, yields on the player's FX and then fires the finish
 * callback.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_DotDamageInGroundRange : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		float startX = attr.Owner.transform.position.x;
		float endX = attr.TargetPosition.x;
		
		// Width is the signed distance from owner to target: owner x 10 and target x 25 give a
		// width of 15.
		RangeXInfo rangeInfo = RangeCreator.GetRangeX(eRangePivot.Right, startX, endX - startX);
		playHitSFX(resInfo);
		
		GameHost.BurstProbInRange(rangeInfo, false, true);
		GameHost.BurstTroopInRange(rangeInfo, true, false, true);
		
		yield return dotDamageToWreck(resInfo, attr);
		
		yield return attr.Player.IsFXPlaying();
		
		attr.OnActFinish();
		// Swapping in an empty delegate makes any later call do nothing, so the finish action runs
		// once.
		attr.OnActFinish = delegate() { };
	}
	private void playExplosionFX(ProjectileRes resInfo, ProjectileAttr attr, Vector3 fxPos)
	{
		GameHost.PlayFX(resInfo.EndPerformFXPrefab, fxPos);
	}
	IEnumerator dotDamageToWreck(ProjectileRes resInfo, ProjectileAttr attr)
	{
		Beast owner = attr.Owner.GetComponent<Beast>();
		
		// Runs up to AffectCount ticks and re-reads TargetWreck each tick, stopping early once the
		// target is gone or dead; AffectCount 3 with AffectPeriod 0.5 gives three hits and 1.5
		// seconds of waiting, since a wait follows even the last hit.
		for ( int i=0; i<attr.AffectCount; i++ )
		{
			if ( owner.TargetWreck == null ) break;
			if ( owner.TargetWreck.CurrentState == ePawnState.Battle_Death ) break;
			
			Vector3 wreckPos = owner.TargetWreck.transform.position;
			
			playExplosionFX(resInfo, attr, wreckPos);
			
			float criRatio = -1.0f;
			if ( owner.hasCriticalChance ) {
				criRatio = attr.CriRatio;
			}
			
			float realDamage = GameHost.SendDamageToWreck(attr.AffectAmount, criRatio, wreckPos);
			
			GameHost.RequestReward(
				attr.RewardChance,
				owner, owner.TargetWreck,
				realDamage, wreckPos
			);
			
			yield return new WaitForSeconds(attr.AffectPeriod);	
		}
	}
}
