/*
 * Component with empty Start and Update hooks, carrying no state.
 */
using UnityEngine;

public class ObjectivesModel : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
