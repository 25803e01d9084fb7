/*
 * Reports once at start, through DestionationVisible, whether this object's renderer is visible to
 * any camera; the visibility callbacks do nothing.
 */
using UnityEngine;

public class DotManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if (gameObject.GetComponent<Renderer>().isVisible)
        {
			VehicleDelegates.Instance.DestionationVisible.Invoke(true);
        }
        else {

			VehicleDelegates.Instance.DestionationVisible.Invoke(false);
        }
	}

	void OnBecameVisible()
    {
    }

    void OnBecameInvisible()
    {
    }
	
}
