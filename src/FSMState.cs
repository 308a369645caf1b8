/*
 * Base for pawn states: Pawn calls Enter on each switch, Doing every frame through Update, and
 * Exit when leaving.
 */
using UnityEngine;


public abstract class FSMState
{
	protected Pawn owner;
	
	///////////////////////////////////////////////////////////////////
	//----------------------Function Section-------------------------//
	///////////////////////////////////////////////////////////////////
	
	public abstract void Enter();
	public abstract void Doing();
	public abstract void Exit();

	public virtual void OnCollisionEnter( Collision2D col )
	{
	}

}
