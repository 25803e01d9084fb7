using UnityEngine;

/// <summary>
/// Switches on the vehicle saved under CurrentTaxi when the level is set, and keeps the customer,
/// the other vehicle and the destination marker in step with VehicleDelegates.
/// </summary>
public class VehicleManagerController : MonoBehaviour {

	/// <summary>
	/// Set by vehicle selection and read in GamePlay to pick the control panel.
	/// </summary>
	public static bool _bike;

	// Vehicles 1 to 4, in CurrentTaxi order.
	public GameObject[] vehicles;
	public GameObject bikeCustomers;
	public GameObject otherVehicle;
	public GameObject destinationMarker;

	void Start () {
		// Subscribes to SetTheLevel so the vehicle is set with the level, in GameManagerController's init.
		LevelDelegates.Instance.SetTheLevel += SetVehicle;
		VehicleDelegates.Instance.ShowBikeCustomers += () => bikeCustomers.SetActive (true);
		VehicleDelegates.Instance.HideBikeCustomers += () => bikeCustomers.SetActive (false);
		VehicleDelegates.Instance.InitiateOtherVehicle += () => otherVehicle.SetActive (true);
		VehicleDelegates.Instance.DestionationVisible += visible => destinationMarker.SetActive (visible);
	}

	public void SetVehicle () {
		GameObject vehicle = vehicles [PlayerPrefs.GetInt ("CurrentTaxi", 1) - 1];
		for (int i = 0; i < vehicles.Length; i++) {
			vehicles [i].SetActive (vehicles [i] == vehicle);
		}
		vehicle.transform.position = RespawnHandler.currentSpawnPoint.position;
		vehicle.transform.rotation = RespawnHandler.currentSpawnPoint.rotation;
		VehicleDelegates.Instance.VehicleHasSet (vehicle);
	}
}
