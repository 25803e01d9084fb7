/*
 * Detects a stuck vehicle: checkStuck records the current position, and ten seconds later, if the
 * vehicle has moved less than one unit, raises the stuck event for whichever vehicle type
 * VehicleManagerController._bike selects.
 */
using UnityEngine;
using System.Collections;

public class BikeStuckHandler : MonoBehaviour {

	public delegate void mydelegateForStuck();
	public static event mydelegateForStuck StuckEventQuadBike;
	public static event mydelegateForStuck StuckEventSpiderBike;
	public static bool checkIt = true;

	Vector3 CurrentPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void checkStuck(){
		if (checkIt) {
			CurrentPosition = transform.position;
			StartCoroutine (checkStuckStatus ());
		}
	}

	IEnumerator checkStuckStatus(){
		yield return new WaitForSeconds (10);
		checkIt = true;
	
		// Example: moving from (0,0,0) to (0,0,0.8) counts as stuck; an event with no subscribers
		// is skipped.
		if (Vector3.Distance (CurrentPosition, this.transform.position) < 1.0f) {
			if (VehicleManagerController._bike) {
				if (StuckEventSpiderBike != null) {
					StuckEventSpiderBike.Invoke ();
				}
			} else {
				if (StuckEventQuadBike != null) {
					StuckEventQuadBike.Invoke ();
				}
			}
		}
	}
}
