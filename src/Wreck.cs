/*
 * Destructible target that holds its status, takes damage into a red health gauge and steps
 * through spawn, destroying and death states. InitizlieWholeInfo is the setup entry point and
 * fixes the order: base initialize, register states, start in Battle_Spawn, then take the status
 * and find the pivot and debris children. Damage and destruction send camera move and zoom cues
 * through OnBehaviorScoreMic.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class Wreck : Pawn
{
	// WreckInfo
	public WreckStatus Stat { get; set; }

	// 빔 맞았을 때 이펙트
	public PawnDamagedFX DamagedFX { get; private set; }

	// 파괴될 때 연출
	public WreckCrumble WreckCrumble { get; private set; }

	public Broadcaster<ScorePeriod>.MIC OnBehaviorScoreMic = new Broadcaster<ScorePeriod>.MIC();
	public Broadcaster<ScorePeriod> OnBehaviorScoreBroadcaster{ get { return OnBehaviorScoreMic.Broadcaster; } }
	
	/// <summary>
	/// IDs strictly between 2200000 and 2300000 count as bollards; the two bounds themselves do
	/// not.
	/// </summary>
	public bool IsBollard
	{
		get
		{
			long currentID = Stat.ID;

			if ( BOLLARD_BASE_ID < currentID && currentID < 2300000 )
				return true;

			return false;
		}
	}

	const long BOLLARD_BASE_ID = 2200000;


	public Transform PivotTrans { get; protected set; }
	public GameObject DebrisObj { get; protected set; }
	public Vector2 TopCenter
	{
		get
		{
			Vector2 centerPos = ( Vector2 ) this.transform.position;
			centerPos.y += this.Coll2D.offset.y;
			return centerPos;
		}
	}

	public bool AreYouBoss { get { return Stat.ID > 4100000; } }

	public bool AreYouRockType { get; private set; }

	void OnDestroy()
	{
		StopAllCoroutines();
	}

	public void InitizlieWholeInfo( WreckStatus wreckStatus )
	{
		Initialize();
		InitializeFSMStates();
		InitializeState( ePawnState.Battle_Spawn );

		InitializeWreckInfo( wreckStatus );

		// Both markers must exist among the children; the debris object stays hidden until
		// destruction finishes.
		PivotMarker pivotMarker = base.gameObject.GetComponentInChildren<PivotMarker>();
		DebrisMarker debrisMarker = base.gameObject.GetComponentInChildren<DebrisMarker>();

		PivotTrans = pivotMarker.transform;
		DebrisObj = debrisMarker.gameObject;
		DebrisObj.SetActive( false );

		List<int> rockWreckIDs = IDFinder.FindRockTypeWreckIDs();
		AreYouRockType = rockWreckIDs.Contains( Stat.ID );
	}

	public override void Initialize()
	{
		base.Initialize();

		// Placed 1.27 above TopCenter, which reads the collider found by base.Initialize, so this
		// has to follow that call.
		MainGauge.transform.position = this.TopCenter + new Vector2( 0, 1.27f );
		MainGauge.transform.localScale = Vector3.one * 0.25f;
		MainGauge.GaugeColor = Color.red;
	}

	public virtual void InitializeFSMStates()
	{
		StateList.Add( ePawnState.Battle_Spawn, new WreckStateBattle_Spawn( this ) );
		StateList.Add( ePawnState.Battle_Idle, new WreckStateBattle_Idle( this ) );
		StateList.Add( ePawnState.Battle_Destroying, new WreckStateBattle_Destroying( this ) );
		StateList.Add( ePawnState.Battle_Death, new WreckStateBattle_Death( this ) );
	}

	public virtual void InitializeWreckInfo( WreckStatus stat )
	{
		Stat = stat;
		// Resets HP to full on the passed object, which Stat now refers to as well.
		stat.HP = stat.MaxHP;
	}

	public void SetPositionAndScale( Vector3 wreckPos )
	{
		this.transform.localPosition = wreckPos;
		this.transform.localScale = Vector3.one * 10;
	}

	/// <summary>
	/// Damage smaller than HP is subtracted; damage equal to or above HP zeroes it and starts
	/// destruction only once. Example: HP 100 and damage 30 leave 70 and the gauge at HPRate;
	/// damage 100 zeroes HP and enters Battle_Destroying, and later hits only keep HP at zero.
	/// </summary>
	public void ReceiveDamage( float damage )
	{
		if ( Stat.HP > damage )
		{
			Stat.HP -= damage;

			MainGauge.Value = Stat.HPRate;
			SayWreckDestroyToCamera( 0.0f, eBehaviorState.ToMove_WreckDamage );
			Animator.SetTrigger( "Damaged" );
		}
		else
		{
			Stat.HP = 0;
			MainGauge.Value = 0;

			if ( CurrentState != ePawnState.Battle_Destroying && CurrentState != ePawnState.Battle_Death )
			{
				SayWreckDestroyToCamera( 0.0f, eBehaviorState.ToMove_WreckDestroy );
				SetCurrentState( ePawnState.Battle_Destroying );
			}
		}
	}

	public void SetAnimatorByDeath( bool isInactiveGauge = true )
	{
		Animator.SetBool( "Death", true );

		if ( isInactiveGauge )
			MainGauge.gameObject.SetActive( false );
	}

	/// <summary>
	/// Sends a camera move to this wreck's position shifted by offsetX, then an attack zoom cue.
	/// </summary>
	void SayWreckDestroyToCamera( float offsetX, eBehaviorState behavior )
	{
		Vector3 focusPos = this.transform.position;
		focusPos.x += offsetX;
		ScorePeriod cameraState = GameHost.BehaviorScore.CameraMoveScorePeriods[behavior];
		cameraState.Position = focusPos;
		OnBehaviorScoreMic.Say( cameraState );
		ScorePeriod zoomState = GameHost.BehaviorScore.ZoomInOutScorePeriods[eBehaviorState.ToZoom_Attack];
		OnBehaviorScoreMic.Say( zoomState );
	}

	/// <summary>
	/// Only Battle_Death counts as dead, so a wreck still crumbling in Battle_Destroying is
	/// reported alive.
	/// </summary>
	public bool IsWreckAlive()
	{
		if ( CurrentState != ePawnState.Battle_Death )
			return true;

		return false;
	}

	/// <summary>
	/// Divides rather than subtracts: 50 damage against Def 2 gives 25.
	/// </summary>
	public float CalculateDamageFromDefensive( float damageAmount )
	{
		float defenseRate = Stat.Def;
		float damage = damageAmount / defenseRate;

		return damage;
	}

	/// <summary>
	/// The horizontal offset grows with how far above the wreck's origin the hit lands. Example: a
	/// normal wreck hit 5.5 above gets 0.4 times 6, which is 2.4; a bollard hit 2.5 above gets 0.2
	/// times 2, which is 0.4; hits 2 or less above keep the base value.
	/// </summary>
	public float GetHitPosOffsetX( Vector3 hitPos )
	{
		float hitPosY = hitPos.y;
		float blockHeightY = base.transform.position.y;
		float gapHitAndBlockY = hitPosY - blockHeightY;

		float offsetX = 0.4f;
		if ( IsBollard )
			offsetX = 0.2f;
		
		if ( gapHitAndBlockY > 5.0f )
		{
			offsetX *= 6.0f;
		}
		else if ( gapHitAndBlockY > 4.0f )
		{
			offsetX *= 5.0f;
		}
		else if ( gapHitAndBlockY > 4.0f )
		{
			offsetX *= 4.0f;
		}
		else if ( gapHitAndBlockY > 3.0f )
		{
			offsetX *= 3.0f;
		}
		else if ( gapHitAndBlockY > 2.0f )
		{
			offsetX *= 2.0f;
		}

		return offsetX;
	}

	void OnDrawGizmos()
	{
	}
}
