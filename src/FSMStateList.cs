/*
 * Stores one FSMState per pawn state, keyed by the enum's integer value. Adding goes through the
 * indexer setter, which calls Dictionary.Add, so registering the same state twice throws, and
 * reading a state that was never registered throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;


public class FSMStateList
{
	//###################################################################
	//-----------------------Variable Section--------------------------//
	//###################################################################
	
	Dictionary<int, FSMState> m_dicStateList = new Dictionary<int, FSMState>();

	///////////////////////////////////////////////////////////////////
	//--------------------------Property Section---------------------//
	///////////////////////////////////////////////////////////////////
	
	public FSMState this[ ePawnState eState ]
	{
		// The setter adds rather than replaces, so it cannot swap a state already registered.
		set			{	m_dicStateList.Add( ( int )eState , value );	}
		get			{	return m_dicStateList[ ( int )eState ];			}
	}
	
	//###################################################################
	//-----------------------Function Section--------------------------//
	//###################################################################
	
	public void Add( ePawnState eState , FSMState kState )
	{
		this[ eState ]	=	kState;
	}

}
