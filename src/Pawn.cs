/*
 * Base for game pieces such as Wreck: runs a small state machine and keeps shared visuals, namely
 * sprite renderers, a bottom shadow, a collider and a health gauge. Initialize must run before the
 * state machine starts, since it finds the animator, collider and gauge the states use. Each
 * switch calls Exit on the old state and Enter on the new one, announces it through OnChangeState,
 * and points Update at the new state's Doing. OnDestroy runs every registered subscription
 * canceler.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;

using System;

public class Pawn : MonoBehaviour
{
	// FSM
	public FSMStateList StateList = new FSMStateList();
	private Broadcaster<ePawnState>.MIC onChangeStageMIC = new Broadcaster<ePawnState>.MIC();
	private Broadcaster<ePawnState>.MIC onFinishAnimeMIC = new Broadcaster<ePawnState>.MIC();
	public Broadcaster<ePawnState> OnChangeState { get { return onChangeStageMIC.Broadcaster; } }
	public Broadcaster<ePawnState> OnFinishAnimeState { get { return onFinishAnimeMIC.Broadcaster; } }

	// Animation
	public Animator Animator { get; set; }

	protected float stateDuration = 0.45f;
	public float StateDuration { get { return stateDuration; }
		set { stateDuration = value; } }
	
	private Transform bottomShadow;
	private const float backShadowDist = -0.05f;

	private List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();
	private Vector3 bottomPosAdjust = Vector3.zero;

	protected Dictionary<SpriteRenderer, SpriteRenderer> ShadowDic = new Dictionary<SpriteRenderer, SpriteRenderer>();

	public Vector3 PosWithOffset { get { return this.transform.position + colliderOffset; } }
	public List<SpriteRenderer> SpriteRenderers { get { return spriteRenderers; } }
	/// <summary>
	/// The offset from the pawn to its BottomShadow child is measured on first use and cached with
	/// z cleared; an offset of exactly zero is not cached and is measured again on every call.
	/// </summary>
	public Vector3 BottomPos { get
		{
			if ( bottomPosAdjust == Vector3.zero )
			{
				bottomPosAdjust = transform.position - bottomShadow.transform.position;
				bottomPosAdjust.z = 0;
			}

			return transform.position - bottomPosAdjust;
		} }

	private ePawnState currentState;
	public ePawnState CurrentState {
		get { return currentState; }
	}
	protected eScene currentScene;

	protected Vector3 faceDir;
	public Vector3 FaceDir {
		get { return faceDir; }
	}
	public GaugeBar MainGauge{ get; private set; }
	private Collider2D coll;
	public Collider2D Coll2D { get { return coll; } }
	protected List<Action> cancelSubscribeList = new List<Action>();

	/// <summary>
	/// A no-op until InitializeState runs, so Update does nothing for a pawn whose state machine
	/// has not started.
	/// </summary>
	private Action stateDoing = ()=>		{ return; };

	private Vector3 colliderOffset;

	public virtual void Initialize()
	{
		bottomShadow = transform.Find( "BottomShadow" );
		Animator = this.transform.GetComponentInChildren<Animator>();
		FindSpriteRenders( this.gameObject.transform );
		SetColl2D();

		InitializeMainGauge();
		// Read after SetColl2D, so a Collider2D must exist among the children; PosWithOffset keeps
		// using the offset as taken here.
		colliderOffset = coll.offset;
	}

	public void SetColl2D()
	{
		coll = transform.GetComponentInChildren<Collider2D>();
	}

	public void SetColl2D( Collider2D col )
	{
		coll = col;
	}

	/// <summary>
	/// GetComponentsInChildren already returns every descendant, and children without a renderer
	/// are searched again recursively, so the Contains check keeps each renderer listed once.
	/// </summary>
	public void FindSpriteRenders( Transform target )
	{
		Transform[] transList = target.GetComponentsInChildren<Transform>( true );
		for ( int i = 0; i < transList.Length; i++ )
		{
			if ( target == transList[i] )
				continue;
			SpriteRenderer sr = transList[i].GetComponent<SpriteRenderer>();
			if ( sr != null )
			{
				if ( !spriteRenderers.Contains( sr ) )
					spriteRenderers.Add( sr );
			}
			else
			{
				FindSpriteRenders( transList[i] );
			}
		}
	}

	/// <summary>
	/// Returns the first T found on any descendant, skipping target itself, or null when none has
	/// one.
	/// </summary>
	public static T FindComponent<T>( Transform target ) where T : MonoBehaviour
	{
		Transform[] transList = target.GetComponentsInChildren<Transform>( true );
		for ( int i = 0; i < transList.Length; i++ )
		{
			if ( target == transList[i] )
				continue;
			T t = transList[i].GetComponent<T>();
			if ( t != null )
			{
				return t;
			}
			else
			{
				T found = FindComponent<T>( transList[i] );
				if ( found != null )
					return found;
			}
		}

		return null;
	}

	public virtual void SetSpriteColor( Color _color )
	{
		for ( int i = 0; i < SpriteRenderers.Count; i++ )
		{
			SpriteRenderers[i].material.SetColor( "_IlluminCol", _color );
		}
	}

	/// <summary>
	/// Clones the shared gauge prefab under this pawn at its origin, scales it by the battle
	/// default and starts it full.
	/// </summary>
	public void InitializeMainGauge()
	{
		GaugeBar origin = App.Instance.FXElements.GaugeBar;
		GaugeBar newGaugeBar = Instantiate( origin );
		newGaugeBar.transform.SetParent( transform );
		newGaugeBar.transform.localPosition = Vector3.zero;
		newGaugeBar.transform.localScale = Vector3.one * GameHost.BattleBeastScaler.GAUGE_DEFAULT_SCALE;
		MainGauge = newGaugeBar.GetComponent<GaugeBar>();
		MainGauge.Value = 1.0f;
	}

	void Update()
	{
		stateDoing();
	}

	/// <summary>
	/// Starts the machine without calling Exit, since no state is active yet; later switches go
	/// through SetCurrentState.
	/// </summary>
	public void InitializeState( ePawnState state )
	{
		currentState = state;
		StateList[currentState].Enter();
		onChangeStageMIC.Say( currentState );

		stateDoing = StateList[currentState].Doing;
	}

	public void SetCurrentState( ePawnState state, bool forced = false )
	{
		// Unless forced, a pawn in Battle_Death stays there: the call returns without exiting or
		// entering any state.
		if ( ! forced && currentState == ePawnState.Battle_Death )
		{
			Exception exception = new Exception( "죽은 자를 움직이려한다. From : " + state + " , 누구냐 너 : " + gameObject.name );
			return;
		}

		// Exit runs before currentState changes, so a state that switches again from inside its
		// own Enter has its Exit run in that nested call.
		StateList[currentState].Exit();
		currentState = state;
		StateList[currentState].Enter();
		onChangeStageMIC.Say( currentState );

		// Read from currentState after Enter returns, so if Enter switched again, Update follows
		// the newest state, and the Say above announces that newest state a second time.
		stateDoing = StateList[currentState].Doing;
	}

	public void RegistSubscribeCanceler( Action canceler )
	{
		cancelSubscribeList.Add( canceler );
	}

	public virtual void SetFaceDir( Vector3 _faceDir )
	{
		faceDir = _faceDir;
	}

	public virtual void OnFinishAniState( ePawnState _state )
	{
		onFinishAnimeMIC.Say( _state );
	}

	/// <summary>
	/// Slows the animator to a near stop and returns the action that undoes it. Example: speed 1
	/// becomes 0.00001 and the returned action brings it back to 1; if the pawn has reached
	/// Battle_Death in the meantime, the speed is left frozen.
	/// </summary>
	public Action SetFreeze()
	{
		Animator.speed *= 0.00001f;

		Action action = () =>
		{
			if ( currentState != ePawnState.Battle_Death )
				Animator.speed *= 100000;
		};

		return action;
	}

	/// <summary>
	/// Turns the pawn into a static UI figure: it initializes, destroys its physics components,
	/// moves to the UI sorting layer one order higher (three with addSortOrder), and plays Idle on
	/// the root animator facing (1, -1) normalized.
	/// </summary>
	public virtual void SetIconMode( bool addSortOrder )
	{
		Initialize();
		
		this.gameObject.SetActive( true );
		Destroy( this.GetComponent<CircleCollider2D>() );
		Destroy( this.GetComponent<Rigidbody2D>() );

		this.GetComponent<SortingGroup>().sortingLayerName = "UI";
		this.GetComponent<SortingGroup>().sortingOrder += 1;
		if ( addSortOrder )
			this.GetComponent<SortingGroup>().sortingOrder += 2;

		Animator = this.gameObject.GetComponent<Animator>();
		Animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

		SetFaceDir( new Vector3( 1, -1, 0 ).normalized );
		Animator.Play( "Idle" );
	}

	protected void SetActiveMainGaugeBar( bool isActive )
	{
		MainGauge.gameObject.SetActive( isActive );
	}

	/// <summary>
	/// Runs every canceler registered through RegistSubscribeCanceler, so those subscriptions end
	/// with the object.
	/// </summary>
	void OnDestroy()
	{
		foreach ( Action cancelAction in cancelSubscribeList )
			cancelAction();
	}
}
