/*
 * Shows TriggerText for six seconds each time an object tagged Bike enters this trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TraficTrigger : MonoBehaviour
{
    
        public GameObject TriggerText;
    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Bike")
        {
            StartCoroutine(TriggerTextActive()); 

        }
    }

    /// <summary>
    /// Each entry starts its own coroutine, so an earlier one can hide the text before a later
    /// entry's six seconds are up.
    /// </summary>
    IEnumerator TriggerTextActive()
    {
        TriggerText.SetActive(true);
        yield return new WaitForSeconds(6f);
        TriggerText.SetActive(false);
    }
   
}
