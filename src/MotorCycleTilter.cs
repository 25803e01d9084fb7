/*
 * Leans mainBody about its local x axis by steering and speed, easing both each physics step. Full
 * lean needs rigidVelocityMagnitude of about 37 or more; e.g. steer 1 at 20 approaches 30 × 1.5 ×
 * 0.54 = 24.3 degrees.
 */
using UnityEngine;
using RVP;

public class MotorCycleTilter : MonoBehaviour
{
    private float MotorRotation;
    private float steer2;

    private Quaternion deltaRotation1;

    public Transform mainBody;
    public float steer;
    public float rigidVelocityMagnitude;
    private const float maxSteer = 30;
    public float maxTilt = 1.5f;

    void Start()
    {
    }

    void Update()
    {
    }

    void FixedUpdate()
    {

        float RVMagnitude = rigidVelocityMagnitude * 2.7f;
        steer2 = Mathf.LerpAngle(steer2, steer * maxSteer, Time.deltaTime * 10f);
        MotorRotation = Mathf.LerpAngle(MotorRotation, steer2 * maxTilt * Mathf.Clamp((RVMagnitude / 100), 0f, 1f), Time.deltaTime * 5f);

        deltaRotation1 = Quaternion.Euler(MotorRotation, 0f, 0f);

        mainBody.localRotation = deltaRotation1;
    }
}
