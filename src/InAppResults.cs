/*
 * Applies the rewards of a completed in-app purchase, chosen by product id: it writes unlock
 * values to PlayerPrefs and hides the store buttons for what was bought. Awake publishes the
 * component as the static Instance. When the main menu store panel is active, onSuccess updates it
 * directly; otherwise it hands vehicle or level purchases to their selection controllers.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class InAppResults : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static InAppResults Instance;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// A product id that matches no case falls through the switch and changes nothing.
	/// </summary>
	public void onSuccess(PurchaseEventArgs args)
	{
		
		Debug.Log ("On Success Call");
		if (args.purchasedProduct.definition.id != null)
			Debug.Log (args.purchasedProduct.definition.id + "???????????????????????");
		switch (args.purchasedProduct.definition.id) {
		case "com.purchase.removeads":

			Debug.Log ("******Removing Ads********");
		

		
			PlayerPrefs.SetInt ("RemoveAds", 1);
			GameObject.Find ("RemoveAds").SetActive (false);
			// Only this branch and the mega bundle branch call Save.
			PlayerPrefs.Save ();
			if (MainMenuController._instance.storepanel.activeInHierarchy) {
				MainMenuController._instance.removeAdsInappStoreBtn.SetActive (false);
			}
			break;
		case "com.purchase.unlockvehicles":
			// With the store panel showing, the four taxi flags are set here; otherwise the
			// vehicle selection controller handles the unlock.
			if (MainMenuController._instance.storepanel.activeInHierarchy) {
				PlayerPrefs.SetInt ("Taxi1Unlocked", 1);
				PlayerPrefs.SetInt ("Taxi2Unlocked", 1);
				PlayerPrefs.SetInt ("Taxi3Unlocked", 1);
				PlayerPrefs.SetInt ("Taxi4Unlocked", 1);
				MainMenuController._instance.vehiclesInappStoreBtn.SetActive (false);
			} else {
				VehicleSelectionController._instance.PurchaseSuccessful ();
			}
			break;
		case "com.purchase.unlocklevels":
			if (MainMenuController._instance.storepanel.activeInHierarchy) {
				// Writes a level value of 15 rather than a 0/1 flag, the same value the mega
				// bundle writes.
				PlayerPrefs.SetInt ("LevelUnlocked", 15);
				MainMenuController._instance.levelsInappStoreBtn.SetActive (false);
			} else {
				LevelSelectionController._instance.PurchaseSuccessful ();
			}
			break;
		case "com.purchase.megabundle":
			
			Debug.Log ("******Removing Ads********");
			PlayerPrefs.SetInt ("RemoveAds", 1);
			// The loaded scene index decides which buttons to hide: index 1 hides the main menu
			// ones, and index 2 hides the mega bundle button on GPUIController.
			if (Application.loadedLevel == 1) {
				GameObject.Find ("RemoveAds").SetActive (false);
			}
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("Taxi1Unlocked", 1);
			PlayerPrefs.SetInt ("Taxi2Unlocked", 1);
			PlayerPrefs.SetInt ("Taxi3Unlocked", 1);
			PlayerPrefs.SetInt ("Taxi4Unlocked", 1);
			PlayerPrefs.SetInt ("LevelUnlocked", 15);
			PlayerPrefs.SetInt ("megabundle", 1);

			if (Application.loadedLevel == 1) {
				MainMenuController._instance.megaBundleInappStoreBtn.SetActive (false);
				MainMenuController._instance.levelsInappStoreBtn.SetActive (false);
				MainMenuController._instance.vehiclesInappStoreBtn.SetActive (false);
				MainMenuController._instance.removeAdsInappStoreBtn.SetActive (false);
				MainMenuController._instance.storeBtn.SetActive (false);
			} else if (Application.loadedLevel == 2) {
				GPUIController._instance.megaBundleBtn.SetActive (false);
			}

			break;

		}
	}


	public System.Action<int> InAppFired;
}
