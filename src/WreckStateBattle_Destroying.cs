/*
 * Plays a wreck's destruction: on entry it sets the death animation and hides the gauge, plays
 * sound and explosion effects, sets how far the pivot sinks and bursts troops nearby. Each frame
 * the pivot sinks faster until it reaches the target height; then rewards are rolled, debris is
 * shown and the wreck moves to Battle_Death.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class WreckStateBattle_Destroying : FSMState
{
	private Wreck wreck;
	private float crumbleTargetY;
	private float crumbleSpeed = 0.05f;
	private float crumbleAccel = 0.1f;

	public WreckStateBattle_Destroying( Pawn _owner )
	{
		owner = _owner;
		wreck = _owner as Wreck;
	}

	public override void Enter()
	{
		wreck.SetAnimatorByDeath();
		
		playDestroySFX();
		playDestroyExplosionFX();
		// Resets speed and acceleration, so the sink starts from the same values each time this
		// state is entered.
		setCrumbleValues();
		attemptDestoryAroundTroops();
	}

	public override void Doing()
	{
		// Acceleration itself grows by 5 per second, so the fall quickens more and more. Example
		// for a normal wreck: the target is 7 below the start, speed starts at 0.05 and
		// acceleration at 0.1.
		if ( wreck.PivotTrans.position.y > crumbleTargetY )
		{
			Vector3 pos = wreck.PivotTrans.position;
			crumbleSpeed += ( Time.deltaTime * crumbleAccel );
			pos.y -= ( Time.deltaTime * crumbleSpeed );
			wreck.PivotTrans.position = pos;
			crumbleAccel += Time.deltaTime * 5.0f;
		}
		else
		{
			WreckBreakDropRewards();

			wreck.DebrisObj.SetActive( true );
			wreck.Animator.SetBool( "DeathEnd", true );
			wreck.SetCurrentState( ePawnState.Battle_Death );
		}
	}

	public override void Exit()
	{

	}

	/// <summary>
	/// Gold, meat and candy are rolled independently, so one wreck can drop any mix of them; a
	/// chance of 0 never drops.
	/// </summary>
	private void WreckBreakDropRewards()
	{
		WreckStatus stat = wreck.Stat;

		if ( UnityEngine.Random.value < stat.DropChanceGold )
		{
			requestDropGold( stat );
		}
		if ( UnityEngine.Random.value < stat.DropChanceMeat )
		{
			requestDropMeat( stat );
		}
		if ( UnityEngine.Random.value < stat.DropChanceCandy )
		{
			requestDropCandy( stat );
		}
	}

	private void playDestroySFX()
	{
		string sfxID = string.Empty;
		if ( wreck.AreYouBoss )
		{
			sfxID = "Boss_exp";
		}
		else
		{
			// Integer Random.Range excludes its upper bound, so the suffix is 1, 2 or 3.
			sfxID = string.Format( "{0}{1}", "Battle_Wreck_Destory", UnityEngine.Random.Range( 1, 4 ) );
		}
		App.Instance.Sound.Fx.Play( eSFX_Priority.Normal, sfxID );
	}

	private void playDestroyExplosionFX()
	{
		Vector3 wreckPos = wreck.transform.position;

		if ( wreck.AreYouBoss )
		{
			int ID = wreck.Stat.ID;
			int expWreckCount = 0;
			List<Vector3> expPosList = null;

			Vector3 offset = Vector3.zero;
			// The three listed boss IDs get three explosions 8 units apart along x; any other boss
			// gets one at the wreck.
			switch( ID ) 
			{
			case 4108301 :
			case 4109301 :
			case 4100301 :
			{
				expWreckCount = 3;
				Vector3 leftPos = wreckPos - new Vector3( 8, 0, 0 );
				Vector3 centerPos = wreckPos;
				Vector3 rightPos = wreckPos + new Vector3( 8, 0, 0 );
				expPosList = new List<Vector3>( expWreckCount ){ leftPos, centerPos, rightPos };
				break;
			}
			default :
			{
				expWreckCount = 1;
				expPosList = new List<Vector3>( expWreckCount ){ wreckPos };
				break;
			}
			}

			for ( int i=0; i<expWreckCount; ++i )
			{
				offset = expPosList[i];
				GameHost.PlayFX( App.Instance.FXElements.BossDeathExpFX.gameObject, offset );				
			}
		}
		else
		{
			GameHost.WreckDeathLargeFXPool.PopObj( wreckPos );
		}
	}

	private void setCrumbleValues()
	{
		if ( wreck.AreYouBoss )
		{
			crumbleTargetY = wreck.PivotTrans.position.y - 14.0f;
			crumbleSpeed = 2.0f;
		}
		else
		{
			crumbleTargetY = wreck.PivotTrans.position.y - 7.0f;
			crumbleSpeed = 0.05f;
		}
		crumbleAccel = 0.1f;
	}

	private void attemptDestoryAroundTroops()
	{
		float range = 0.0f;
		// Troops are burst in a range of 20 for a bollard and 30 for other wrecks, centred on the
		// wreck's x.
		if ( wreck.IsBollard )
		{
			range = 20.0f;
		}
		else
		{
			range = 30.0f;
		}

		RangeXInfo rangeInfo = RangeCreator.GetRangeX( eRangePivot.Center, wreck.transform.position.x, range );
		GameHost.BurstTroopInRangeByDelayTime( rangeInfo );
	}

	private void requestDropGold( WreckStatus stat )
	{
		// Gives 6 to 10 drops; gold is split evenly with the remainder dropped, but never below 1
		// per drop. Example: 100 gold over 7 drops gives 14 each, 98 in all; 3 gold over 6 drops
		// gives 1 each, 6 in all.
		int dropMaxCount = UnityEngine.Random.Range( 6, 11 );
		long amount = stat.DropGold / dropMaxCount;
		amount = ( amount == 0 ) ? 1 : amount;
		for ( int i=0; i<dropMaxCount; ++i )
		{
			Vector3 pos = base.owner.transform.position;
			pos.y += 2.0f + ( UnityEngine.Random.value * 4.0f );

			GameHost.RequestGoldDrop( pos, amount );
		}
	}

	private void requestDropMeat( WreckStatus stat )
	{
		// One time in ten 25 pieces drop, otherwise 5 to 15, each worth 10 and placed 2 to 6 units
		// above the wreck.
		int dropMaxCount = ( UnityEngine.Random.value <= 0.1f ) ? 25 : UnityEngine.Random.Range( 5, 16 );

		for ( int i=0; i<dropMaxCount; ++i )
		{
			int amount = 10;

			Vector3 pos = base.owner.transform.position;
			pos.y += 2.0f + ( UnityEngine.Random.value * 4.0f );
			GameHost.RequestMeatDrop( pos, amount );
		}		
	}

	private void requestDropCandy( WreckStatus stat )
	{
		// Gives 5 to 9 candies worth 1 each.
		int dropMaxCount = UnityEngine.Random.Range( 5, 10 );

		for ( int i=0; i<dropMaxCount; ++i )
		{
			int amount = 1;

			Vector3 pos = base.owner.transform.position;
			pos.y += 2.0f + ( UnityEngine.Random.value * 4.0f );
			GameHost.RequestCandyDrop( pos, amount );
		}
	}
}
