using UnityEngine;
using System;

/// <summary>
/// GamePlay event bus for the level's progress. Instance is set in Awake, so every scene load starts
/// with fresh subscribers.
/// </summary>
public class LevelDelegates : MonoBehaviour {

	public delegate void LevelSet(GameObject levelGO);

	public static LevelDelegates Instance;

	public LevelSet LevelHasSet;
	public Action SetTheLevel;
	public Action<string> TimerOver;
	public Action ReachedCustomer;
	public Action ReachedDestination;
	public Action CustomerInTaxi;

	void Awake () {
		Instance = this;
	}
}
