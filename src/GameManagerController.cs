/*
 * Sets up a level from the saved level and vehicle numbers, subscribes to level, vehicle, loading
 * and logging events, then requests the level and, two seconds later, hides the loading screen and
 * shows the level's objective text. LevelSet must have stored the level object before
 * LoadingComplete runs, because LoadingComplete reads that object's LevelModel.
 */
using UnityEngine;

public class GameManagerController : MonoBehaviour {
	
	int currentVehicle;
	int currentLevel;

	GameObject currentLevelGO;
	GameObject currentVehicleGO;

	// Use this for initialization
	void Start () {
	
		// Both values default to 1 when nothing has been saved.
		currentLevel = 	PlayerPrefs.GetInt("CurrentLevel",1);
		currentVehicle = PlayerPrefs.GetInt("CurrentTaxi",1);

		EventLog ("Level Started No." );

		LevelDelegates.Instance.LevelHasSet += new LevelDelegates.LevelSet (LevelSet);
		VehicleDelegates.Instance.VehicleHasSet += new VehicleDelegates.VehicleSet (VehicleSet);

		GameDelegates.Instance.LoadingComplete += new GameDelegates.LoadingFinish (LoadingComplete);
		GameDelegates.Instance.LogTheEvent += new GameDelegates.LogEventScreen (EventLog);

		GameDelegates.Instance.ShowLoadingScreen.Invoke (false);

		init ();
	}
	
	public void init(){
		
		LevelDelegates.Instance.SetTheLevel.Invoke ();

		Invoke ("LoadingComplete", 2);
	}

	public void LevelSet(GameObject levelGO){
		currentLevelGO = levelGO;
	}

	public void VehicleSet(GameObject vehicleGO){
		currentVehicleGO = vehicleGO;
	}

	public void EventLog(string txt){
	}

	public void LoadingComplete(){
		SoundDelegate.Instance.GamePlayNormalSound.Invoke (true);
		GameDelegates.Instance.ShowLoadingScreen.Invoke (false);
		GameDelegates.Instance.ShowObjectiveDialog.Invoke (currentLevelGO.GetComponent<LevelModel> ().levelText);
	}

}
