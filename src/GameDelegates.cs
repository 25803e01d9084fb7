using UnityEngine;
using System;

/// <summary>
/// GamePlay event bus for the HUD and dialogs. Instance is set in Awake, so every scene load starts
/// with fresh subscribers.
/// </summary>
public class GameDelegates : MonoBehaviour {

	public delegate void LoadingFinish();
	public delegate void LogEventScreen(string txt);

	public static GameDelegates Instance;

	public LoadingFinish LoadingComplete;
	public LogEventScreen LogTheEvent;

	public Action ResetBikeControls;
	public Action<bool> ShowLoadingScreen;

	public Action<float> ShowFuelBar;
	public Action InitFuelBar;
	public Action ShowDangerBar;
	public Action<bool> InitDangerBar;
	public Action<float> ShowTimer;
	public Action InitTimer;
	public Action ShowDamageBar;
	public Action InitDamageBar;
	public Action ShowCoinBar;
	public Action<int> ManageCoinBar;

	public Action ShowLevelSuccessDialog;
	public Action ShowLevelFailDialog;
	public Action ShowRateUsDialog;
	public Action<string> ShowObjectiveDialog;
	public Action ShowTimeOverScreen;
	public Action ShowFuelEndedScreen;
	public Action StopTimerAnim;

	void Awake () {
		Instance = this;
	}
}
