/*
 * State machine over the BaseGameState components found under this object, keyed by their concrete
 * type. DoUpdate ticks the current state, or enters initialState when none is set;
 * TransitionToState exits the old state before entering the new one with its argument.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CyraRix;

public class StateManager : MonoBehaviour
{
	public BaseGameState initialState;
	public BaseGameState currentState;

	public Dictionary<System.Type, BaseGameState> states = new Dictionary<System.Type, BaseGameState>();

	public StateManager()
	{
	}

	public bool IsCurrentState (Type _T)
	{
		if(currentState)
		{
			return currentState.GetType() == _T ;
		}
		return false ;
	}

	void Awake()
	{
		BaseGameState[] children = GetComponentsInChildren<BaseGameState>();
		foreach(BaseGameState item in children)
		{
			// Dictionary.Add throws if two children share a concrete type, so each state type may
			// appear only once.
			states.Add(item.GetType(), item);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	public void DoUpdate (float deltaTime)
	{
		if (currentState != null)
		{
			currentState.UpdateState (deltaTime) ;
		}
		else
		{
			TransitionToState (initialState.GetType ()) ;
		}
	}

	public BaseGameState GetState(System.Type state)
	{
		BaseGameState val = null;

		if (states.TryGetValue(state, out val))
		{
			return val;
		}

		return null;
	}

	public void TransitionToState(System.Type newStateType, object val = null)
	{
		BaseGameState newState = GetState(newStateType);

		if (currentState != null)
		{
			currentState.Exit ();
		}

		// An unregistered type leaves currentState null, so the next DoUpdate enters initialState
		// again.
		currentState = newState ;

		if (currentState != null)
		{
			currentState.Enter (val);
		}
	}
}
