/*
 * Data-only component exposing one float, numSec, defaulting to one.
 */
using UnityEngine;

public class PointModel : MonoBehaviour
{
    public float numSec = 1;
}
