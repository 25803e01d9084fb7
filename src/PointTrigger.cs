using UnityEngine;

/// <summary>
/// On a level's pickup and drop points: the Bike entering a pickup point raises ReachedCustomer, and
/// a drop point ReachedDestination.
/// </summary>
public class PointTrigger : MonoBehaviour
{
    public bool isDropPoint;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bike"))
        {
            if (isDropPoint)
            {
                LevelDelegates.Instance.ReachedDestination();
            }
            else
            {
                LevelDelegates.Instance.ReachedCustomer();
            }
        }
    }
}
