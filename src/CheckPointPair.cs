/*
 * Marks this checkpoint as the latest one when an object tagged Bike enters its trigger, by
 * passing this component to the scene's CheckPointManager. The manager is looked up in Start and
 * looked up again on a hit if it is still null. In the editor it draws the checkpoint as a red
 * sphere and the respawn point as a blue sphere.
 */
using UnityEngine;

public class CheckPointPair : MonoBehaviour
{
    public GameObject checkPoint;
    public GameObject respawnPoint;
    public CheckPointManager ckpManager;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(checkPoint.transform.position, 1f);

        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(respawnPoint.transform.position, 1f);

        Gizmos.color = Color.blue;
        // The line runs two units along the respawn point's forward axis and shows which way a
        // respawned bike will face.
        Gizmos.DrawLine(respawnPoint.transform.position
            , respawnPoint.transform.forward * 2 + respawnPoint.transform.position);
    }


    // Use this for initialization
    void Start()
    {
        getCheckPointManager();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void getCheckPointManager()
    {
        ckpManager = GameObject.FindObjectOfType<CheckPointManager>();
    }

    public void checkPointDirty()
    {
        if (ckpManager == null)
        {
            getCheckPointManager();
        }
        ckpManager.setLatestCheckPoint(GetComponent<CheckPointPair>());
        Debug.Log("-----NANANA------------1--");
        
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);
		if (other.CompareTag("Bike"))
        {
            Debug.Log("in trigger");
			checkPointDirty ();
        }
    }

}
