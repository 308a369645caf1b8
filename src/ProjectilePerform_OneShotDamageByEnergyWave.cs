/*
 * Resolves an energy-wave projectile that sweeps along x. The two ExtraExecutePerform overrides
 * drain, from the front of queues of troops and probs, every entry whose x is behind the
 * projectile, killing troops and bursting probs. ExecutePerform separately damages the first wreck
 * in a range centred on the projectile and fires the finish callback. Each sweep consumes its
 * queue, so an entry handled once is gone for later calls.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class ProjectilePerform_OneShotDamageByEnergyWave : ProjectilePerform
{
	/// <summary>
	/// Distance the hit point sits left of the wreck's x.
	/// </summary>
	private const float HIT_POSITION_OFFSET_X = 2.0f;
	
	public override void ExtraExecutePerformToTroop(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr, Queue<Troop> queueFoundOrderedTroop)
	{
		Troop kFoundTroop;
		int nTroopCount = queueFoundOrderedTroop.Count;
		float fTargetPosX;
		fTargetPosX = kProjectileAttr.Player.transform.position.x;
		// Only the front entry is tested, and the loop stops at the first troop whose x is not
		// below the projectile's, so the sweep relies on the queue being in ascending x. With
		// troops at x 3, 7, 12 and the projectile at 9, the first two are removed and 12 stays; an
		// empty queue skips the loop.
		while ( nTroopCount > 0 )
		{
			kFoundTroop = queueFoundOrderedTroop.Peek();
			if ( kFoundTroop.transform.position.x < fTargetPosX )
			{
				queueFoundOrderedTroop.Dequeue();
				// Troops already dead are still dequeued but not set to death again.
				if ( kFoundTroop.CurrentState != ePawnState.Battle_Death )
				{
					kFoundTroop.SetCurrentState( ePawnState.Battle_Death );
				}
				// Recounting after each dequeue ends the loop once the queue empties.
				nTroopCount = queueFoundOrderedTroop.Count;
			}
			else
				break;
		}
	}

	public override void ExtraExecutePerformToProb(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr, Queue<Prob> queueFoundOrderedProb)
	{
		Prob kFoundProb;
		int nProbCount = queueFoundOrderedProb.Count;
		float fTargetPosX;
		fTargetPosX = kProjectileAttr.Player.transform.position.x;

		// Same front-of-queue sweep as for troops: each prob behind the projectile is removed and
		// burst, and the first one at or ahead stops it.
		while ( nProbCount > 0 )
		{
			kFoundProb = queueFoundOrderedProb.Peek();
			if ( kFoundProb.transform.position.x < fTargetPosX )
			{
				queueFoundOrderedProb.Dequeue();
				kFoundProb.Burst();
				nProbCount = queueFoundOrderedProb.Count;
			}
			else
				break;
		}
	}
	public override IEnumerator ExecutePerform(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr)
	{		
		RangeXInfo RangeInfo = RangeCreator.GetRangeX(eRangePivot.Center, kProjectileAttr.Player.transform.position.x, kProjectileAttr.AffectRange);
		
		SendDamageToWreckInRange( kProjectileResource, kProjectileAttr, RangeInfo );
		
		kProjectileAttr.OnActFinish();
		kProjectileAttr.OnActFinish = delegate() { };
		yield break;
	}
	
	private void SendDamageToWreckInRange( ProjectileRes kProjectileResoruce, ProjectileAttr kProjectileAttr, RangeXInfo rangeInfo )
	{
		BattleWreckGenerator wreckGatherer = GameHost.BattleWreckGenerator;
		Wreck wreckInRange = wreckGatherer.FindWreckInRange(rangeInfo.StartX, rangeInfo.EndX);
		if ( wreckInRange != null )
		{
			Beast kBeast = kProjectileAttr.Owner.GetComponent<Beast>();
			Transform kProjectileTransform = kProjectileAttr.Player.transform;
			Vector3 vecHitPosition = GetHitPosition(kProjectileTransform, wreckInRange);
			
			float fDamageAmount = kProjectileAttr.AffectAmount;
		
			float fCriRatio = -1.0f;
			float realDamage = 0.0f;
		
			// Both the crit ratio and the reward depend on a Beast on the owner; without one, -1
			// is passed and no reward is requested, but damage still lands.
			if ( kBeast != null && kBeast.hasCriticalChance ) 
			{
				fCriRatio = kProjectileAttr.CriRatio;
			}
	
			playExplosionFX(kProjectileResoruce, vecHitPosition);
			playHitSFX(kProjectileResoruce);
	
			realDamage = GameHost.SendDamageToWreck(wreckInRange, vecHitPosition, fDamageAmount, fCriRatio);
	
			if ( kBeast != null )
			{
				GameHost.RequestReward(
						kProjectileAttr.RewardChance,
						kBeast, wreckInRange,
						realDamage, vecHitPosition
					);
			}
		}
	}

	private Vector3 GetHitPosition(Transform kProjectileTransform, Wreck kTargetWreck)
	{
		Vector3 vecHitPosition = kProjectileTransform.position;
		
		// Keeps the projectile's y and z and places x 2 units left of the wreck: a wreck at x 30
		// gives 28.
		vecHitPosition.x = kTargetWreck.transform.position.x - HIT_POSITION_OFFSET_X;
		
		return vecHitPosition;
	}
	private void playExplosionFX(ProjectileRes kProjectileResource, Vector3 vecHitPosition)
	{
		
			GameHost.PlayFX(kProjectileResource.EndPerformFXPrefab, vecHitPosition);
	}

}
