/*
 * Pulses target's scale, with x shrinking while y grows by up to 0.2 along a sine of time.
 */
using UnityEngine;

public class SpriteMaskExample06Scaller : MonoBehaviour {

    public Transform target;

    void Update()
    {
        float theta = 0.2f * Mathf.Sin(Time.time);

        target.localScale = new Vector3(1 - theta, 1 + theta, 0);
    }
}
