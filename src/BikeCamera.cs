using System.Collections;
using UnityEngine;

/// <summary>
/// Follow camera: keeps height above the vehicle, distance behind it, and looks down by Angle
/// degrees. LevelController sets height and Angle per level; StuntCam pulls back for a few seconds.
/// </summary>
public class BikeCamera : MonoBehaviour
{
    public static BikeCamera instance;

    public Transform target;
    public float height = 1.5f;
    public float Angle = 15f;
    public float distance = 4f;
    public float stuntDistance = 10f;
    public float stuntSeconds = 3f;
    public bool stuntView;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        VehicleDelegates.Instance.VehicleHasSet += vehicle => target = vehicle.transform;
    }

    void Update()
    {
        float back = stuntView ? stuntDistance : distance;
        transform.position = target.position - target.forward * back + Vector3.up * height;
        transform.rotation = Quaternion.Euler(Angle, target.rotation.eulerAngles.y, 0);
    }

    public void StuntCam()
    {
        StartCoroutine(StuntView());
    }

    /// <summary>
    /// Counts scaled time, then gives the follow view back.
    /// </summary>
    IEnumerator StuntView()
    {
        stuntView = true;
        yield return new WaitForSeconds(stuntSeconds);
        stuntView = false;
    }
}
