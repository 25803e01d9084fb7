/*
 * Controls the player bike's rigidbody: it toggles it kinematic and respawns it at a target
 * object. resetBikeForSpawning zeroes Motor power and velocity, then a coroutine waits 0.5 s,
 * copies the target's position and facing, waits another 0.5 s and restores power to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RVP;

public class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static PlayerScript _instane;
    void Awake()
    {
        _instane = this;
    }
    void Start()
    {
    }

    public void bikeKinematicOn()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        Debug.Log("ON");
    }

    public void bikeKinematicOff()
    {
        GetComponent<Rigidbody>().isKinematic = false;
        Debug.Log("OFF");
    }

    public void resetBikeForSpawning(GameObject transformTo)
    {
        Motor._instance.power = 0f;
        //Stop the bike by setting velocity to zero.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        //setting its position to transformTo.position after coming to stop.
        StartCoroutine(delay(transformTo));
    }

    IEnumerator delay(GameObject transformTo)
    {
        yield return new WaitForSeconds(0.5f);

        transform.position = transformTo.transform.position;
        transform.forward = transformTo.transform.forward;

        yield return new WaitForSeconds(0.5f);
        Motor._instance.power = 3f;
    }
}
