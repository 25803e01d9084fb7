/*
 * Turns a bike's entry into this trigger into a brief slow-motion shot from the camera tagged
 * actionCamera, then restores normal time and rearms the trigger.
 */
using UnityEngine;
using System.Collections;

public class ActionCameraActive : MonoBehaviour {

	GameObject tempCam;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other) {
		Debug.Log(other.tag);

		// vehicle
		if (other.gameObject.CompareTag("Bike")) {

			tempCam = GameObject.FindGameObjectWithTag ("actionCamera");

			// if camera exists
			if (tempCam != null) {
				tempCam.GetComponent<Camera> ().enabled = true;
			}
            // If camera null
            else
            {
                Debug.Log("NULL");
            }
			// box collider enable false
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
			StartCoroutine (actionCamOff (tempCam));
		}

	}

	IEnumerator actionCamOff(GameObject cam) {
		Time.timeScale = 0.3f;
		// WaitForSeconds runs on scaled time, so at a 0.3 time scale this waits about one real
		// second.
		yield return new WaitForSeconds(0.3f);
		Destroy (cam);
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1.0f;
		yield return new WaitForSeconds (7);
		this.gameObject.GetComponent<BoxCollider> ().enabled = true;
	}
}
