/*
 * Spins every transform in both arrays about its z axis at 10 degrees per second. The first set
 * turns by positive angles and the second by negative angles.
 */
using UnityEngine;

public class SpriteMaskExample06Rotator : MonoBehaviour
{
    public Transform[] clockwise;
    public Transform[] counterclockwise;

    void Update()
    {
        float theta = Time.deltaTime * 10.0f;
        for (int i = 0; i < clockwise.Length; i++)
        {
            clockwise[i].Rotate(0, 0, theta);
        }
        for (int i = 0; i < counterclockwise.Length; i++)
        {
            counterclockwise[i].Rotate(0, 0, -theta);
        }
    }
}
