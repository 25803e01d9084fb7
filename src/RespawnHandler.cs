/*
 * Sends a Bike or Traffic object that touches this object, by trigger or by collision, back to the
 * current spawn point. There it is hidden for one second and then shown again. The spawn point is
 * static, so every instance shares it, and it is chosen in Start from the saved level. For the
 * player's Bike it also hides the matching control set and shows the level-fail dialog. It shows
 * the rate-us panel and respawns the quad bike when other components raise events, and it listens
 * to those events only while enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class RespawnHandler : MonoBehaviour
{
    public delegate void mydelegateforrespawn();
    public static event mydelegateforrespawn respawnEvent;
   
    public GameObject rateUs;
    public GameObject gameControls, gameControlsSqaudBike;
	public Transform[] respawnpoints;
	public static Transform currentSpawnPoint;
	void Start()
	{
		// CurrentLevel defaults to 1 and levels count from 1, so level 3 picks respawnpoints[2].
		currentSpawnPoint = respawnpoints[PlayerPrefs.GetInt("CurrentLevel",1)-1];
	}

	private void OnEnable()
	{
     BikeAnimation.spiderBikeRespaw_rateUsShowEvent += showrateus;
        BikeStuckHandler.StuckEventQuadBike += respawnQuadBike;
    }

	private void OnDisable()
	{
         BikeAnimation.spiderBikeRespaw_rateUsShowEvent -= showrateus;
        BikeStuckHandler.StuckEventQuadBike -= respawnQuadBike;
    }

	void OnTriggerEnter(Collider other)
	{	
		if (other.gameObject.tag == "Bike"||other.gameObject.tag=="Traffic") {
			other.gameObject.transform.position = currentSpawnPoint.transform.position;
			other.gameObject.transform.rotation = currentSpawnPoint.transform.rotation;
			other.gameObject.SetActive (false);
			StartCoroutine (respawnBike (other.gameObject));
		}
	}
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Bike" || other.gameObject.tag == "Traffic")
        {
            other.gameObject.transform.position = currentSpawnPoint.transform.position;
            other.gameObject.transform.rotation = currentSpawnPoint.transform.rotation;
            other.gameObject.SetActive(false);
            StartCoroutine(respawnBike(other.gameObject));
        }
    }

    IEnumerator respawnBike(GameObject bike)
	{
       
        // These steps repeat the callers' work, so a bike passed in from respawnQuadBike, which
        // does not move it first, also ends up at the spawn point.
        bike.gameObject.transform.position = currentSpawnPoint.transform.position;
        bike.gameObject.transform.rotation = currentSpawnPoint.transform.rotation;
        bike.SetActive(false);

        // Only the player's Bike fails the level; a Traffic object is just brought back.
        if (bike.tag == "Bike")
        {
            if (VehicleManagerController._bike)
            {
            
                gameControls.SetActive(false);
            }
            else
            {
            
                gameControlsSqaudBike.SetActive(false);
            }

     

            GPUIController._instance.ShowLevelFailDialog();
        }
        
          
        

        // The coroutine runs on this component, so this object must stay active through the wait
        // for the bike to reappear.
        yield return new WaitForSeconds(1f);
		bike.SetActive (true);
	}

    public void rateNotNow()
    {
        rateUs.SetActive(false);
        // Closing the panel also freezes game time by setting the time scale to zero.
        Time.timeScale = 0;

    }

    public void showrateus()
    {
        rateUs.SetActive(true);
    }

    private void respawnQuadBike()
    {
        // FindGameObjectWithTag only looks at active objects.
        StartCoroutine(respawnBike(GameObject.FindGameObjectWithTag("Bike")));
    }
}
