/*
 * A support unit runs a small state machine: StateList maps each state to an FSMState, and Update
 * calls the current state's Doing every frame. Subclasses fill StateList in InitializeFSMStates
 * and define ExecuteAct, and the handler calls Initialize, then InitializeFSMStates, then
 * InitializeState. EnterTheBattle places the unit just past the left edge of the camera view,
 * faces it right, activates it, enters Spawn and starts a timer that switches to ExitBattle after
 * Duration seconds. Facing is stored only as the sign of localScale.x. Every state change is
 * announced through OnChangeState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public abstract class SupportFireBattler : MonoBehaviour
{
	/// <summary>
	/// Every state passed to InitializeState or SetCurrentState must be a key here; a missing key
	/// makes the dictionary lookup throw KeyNotFoundException.
	/// </summary>
	public Dictionary<eSupportFireBattlerState, FSMState> StateList = new Dictionary<eSupportFireBattlerState, FSMState>();
	public Animator Animator {get; private set;}
	public Transform AttackContactor;

	/// <summary>
	/// A one-shot callback: OnShootProjectile runs it and then replaces it with a no-op.
	/// </summary>
	public Action ActionShootProjectile = ()=>{};

	private Broadcaster<eSupportFireBattlerState>.MIC onChangeStageMIC= new Broadcaster<eSupportFireBattlerState>.MIC();
	public Broadcaster<eSupportFireBattlerState> OnChangeState { get{return onChangeStageMIC.Broadcaster;} }

	eSupportFireBattlerState currentState = eSupportFireBattlerState.Idle;
	public eSupportFireBattlerState CurrentState { get{return currentState;} }
	public bool IsActivate { get; set; }
	/// <summary>
	/// A zero x scale counts as Left, because only a strictly positive value is Right.
	/// </summary>
	public eSupportFireDir FaceDir { get{return transform.localScale.x > 0 ? eSupportFireDir.Right : eSupportFireDir.Left;} }
	public ProjectilePool ProjectilePool { get; protected set; }

	public float ExitSpeed { get; set; }
	public float MoveSpeed { get; set; }

	public float Duration { get; set; }
	/// <summary>
	/// Advanced only by startCoolTime, and reset to zero only when that timer runs out.
	/// </summary>
	protected float elapsedTime = 0;
	public float ActDetectRange { get; set; }

	private Action stateDoing = ()=>{};


	public virtual void Initialize()
	{
		Animator = gameObject.GetComponent<Animator>();
	}

	public abstract void InitializeFSMStates();

	public abstract void ExecuteAct();

	/// <summary>
	/// Sets the first state without calling Exit on the previous one, because no state has been
	/// entered yet; StateList must already be filled.
	/// </summary>
	public void InitializeState(eSupportFireBattlerState state)
	{
		currentState = state;

		StateList[currentState].Enter();
		onChangeStageMIC.Say(currentState);

		stateDoing = StateList[currentState].Doing;
	}

	/// <summary>
	/// The order is Exit of the old state, then Enter of the new one, the broadcast, and finally
	/// the Doing swap. Choosing the current state again still runs its Exit and Enter.
	/// </summary>
	public void SetCurrentState(eSupportFireBattlerState state, bool forced=false)
	{
	    StateList[currentState].Exit();

		currentState = state;

		StateList[currentState].Enter();
		onChangeStageMIC.Say(currentState);

		stateDoing = StateList[currentState].Doing;
	}

	public void SetSpawnPosition()
	{
		Camera camera = App.Instance.BattleCamera;
		float battlerPadding = 3.0f;
		float height = 8.0f;

		// Example: with the camera at x=10 and a battle width of 20, posX = 10 - 10 - 3 = -3,
		// which is 3 units left of the visible edge.
		float posX = camera.transform.position.x - GameHost.GameScreen.BattleWorldWidth*0.5f - battlerPadding;
		Vector3 pos = transform.position;
		pos.x = posX;
		pos.y = GameHost.Bind.Battle.BattleResourcesTrans.position.y + height;
		transform.position = pos;
	}

	public void SetFaceDir(eSupportFireDir dir)
	{
		Vector3 scale = transform.localScale;
		if (dir == eSupportFireDir.Right)
		{
			// Only the sign of x changes; the magnitude set in initializeValues is kept.
			float originScale = Mathf.Abs(scale.x);
			scale.x = originScale;
		}
		else if (dir == eSupportFireDir.Left)
		{
			float originScale = Mathf.Abs(scale.x) * (-1);
			scale.x = originScale;
		}
		transform.localScale = scale;
	}

	/// <summary>
	/// Clears any pending shot, then repositions the unit and re-enters Spawn; IsActivate and the
	/// running timer are left as they are.
	/// </summary>
	public virtual void SetStageChangeStatus()
	{
		ActionShootProjectile = ()=>{};
		SetSpawnPosition();
		SetFaceDir(eSupportFireDir.Right);
		SetCurrentState(eSupportFireBattlerState.Spawn);
	}

	public virtual void EnterTheBattle()
	{
		IsActivate = true;
		SetSpawnPosition();
		SetFaceDir(eSupportFireDir.Right);
		// The GameObject is activated before StartCoroutine, because Unity cannot start a
		// coroutine on an inactive object.
		gameObject.SetActive(true);
		SetCurrentState(eSupportFireBattlerState.Spawn);

		StartCoroutine(startCoolTime());
	}

	/// <summary>
	/// Adds frame time each frame until Duration is reached. If Duration is 0 or less, the loop is
	/// skipped and ExitBattle is set at once, during the StartCoroutine call.
	/// </summary>
	protected IEnumerator startCoolTime()
	{
		while (elapsedTime < Duration)
		{
			elapsedTime+=Time.deltaTime;
			yield return null;
        }

		elapsedTime = 0;
        SetCurrentState(eSupportFireBattlerState.ExitBattle);
	}

	public virtual void ExitTheBattle()
	{
		IsActivate = false;
		SetSpawnPosition();
		SetCurrentState(eSupportFireBattlerState.Spawn);
		// Deactivating the GameObject also stops any coroutines running on it.
		gameObject.SetActive(false);
	}

	public void Move(float speed)
	{
		float directionFactor = 1;
		if (FaceDir == eSupportFireDir.Left)
		{
			directionFactor = -1;
		}

		Vector3 pos = transform.position;
		// Example: speed 10 with a 0.02 s frame moves 0.2 units, in the facing direction.
		float delta = Time.deltaTime * speed;
		pos.x += Vector3.right.x * delta * directionFactor;
		transform.position = pos;
	}

	public bool IsExitTheBattle()
	{
		float padding = 3.0f;
		// The exit bound is measured from world x = 0, not from the camera position that
		// SetSpawnPosition uses.
		float exitMinX = (-GameHost.GameScreen.BattleWorldWidth*0.5f) - padding;
		if (exitMinX > transform.position.x )
			return true;
		return false;
	}

	public void OnShootProjectile()
	{
		ActionShootProjectile.Invoke();
		// Clearing the callback after the call keeps a repeated trigger from firing the same shot
		// twice.
		ActionShootProjectile = ()=>{};
	}

    public eRangePivot GetRangePivotByFaceDir()
    {
        return FaceDir != eSupportFireDir.Right ? eRangePivot.Left : eRangePivot.Right;
    }

    public RangeXInfo MakeActDetectRangeInfo()
    {
        eRangePivot pivot = GetRangePivotByFaceDir();
        float pivotPoint = transform.position.x;
        // The range extends from the current x toward the side given by the facing pivot, over
        // ActDetectRange.
        RangeXInfo info = RangeCreator.GetRangeX(pivot, pivotPoint, ActDetectRange);
        return info;
    }

	void Update()
	{
		stateDoing.Invoke();
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Vector3 point = transform.position;
		// Draws ActDetectRange on both sides of the unit, although detection uses only the facing
		// side.
		Gizmos.DrawLine(new Vector3(point.x - ActDetectRange, point.y), new Vector3(point.x + ActDetectRange, point.y));
	}
}
