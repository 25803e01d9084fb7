/*
 * Switches the assigned BikeCamera to its stunt view when a collider tagged Stunt_trig enters this
 * trigger.
 */
using UnityEngine;

public class stuntTrigger : MonoBehaviour
{

    public BikeCamera cam;
    public void OnTriggerEnter(Collider collider)
    {
        Debug.Log("stuntcam");
        if (collider.gameObject.transform.tag.Equals("Stunt_trig"))
        {
            Debug.Log("stunt cam");
            
                        cam.StuntCam();
        }
    }

}
