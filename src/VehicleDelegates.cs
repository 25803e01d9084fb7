using UnityEngine;
using System;

/// <summary>
/// GamePlay event bus for the vehicle. Instance is set in Awake, so every scene load starts with
/// fresh subscribers.
/// </summary>
public class VehicleDelegates : MonoBehaviour {

	public delegate void VehicleSet(GameObject vehicleGO);

	public static VehicleDelegates Instance;

	public VehicleSet VehicleHasSet;
	public Action ShowBikeCustomers;
	public Action HideBikeCustomers;
	public Action InitiateOtherVehicle;
	public Action<bool> DestionationVisible;

	void Awake () {
		Instance = this;
	}
}
