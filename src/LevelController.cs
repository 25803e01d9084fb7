/*
 * Runs one level of a pickup and drop-off game. Start hides all tracks, reads the saved level
 * number and subscribes to LevelDelegates events. SetTheLevel runs InitLevel, which shows that
 * level's object, track and first pickup point. ReachedCustomer hides the pickups and raises
 * CustomerInTaxi, which shows the matching drop-off. ReachedDestination advances the shared
 * currentPoint index until the LevelModel's customer count is reached. The customerReached and
 * timeOver flags stop the success path and the timer path from both finishing the level.
 */
using System;
using UnityEngine;

public class LevelController : MonoBehaviour
{
	private void Awake()
	{
		// Set in Awake, so the static reference exists before any Start runs.
		LevelController._instance = this;
	}

	private void Start()
	{
		for (int i = 0; i < this.levelTracks.Length; i++)
		{
			this.levelTracks[i].SetActive(false);
		}
		// Level numbers are 1-based and default to 1 when nothing is saved. InitLevel subtracts 1
		// to index tracks and children.
		this.currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
		// LevelDelegates.Instance must already exist when Start runs, or these subscriptions
		// throw.
		LevelDelegates.Instance.TimerOver += this.TimeOver;
		LevelDelegates.Instance.SetTheLevel += this.InitLevel;
		LevelDelegates.Instance.ReachedCustomer += this.userReachedCustomer;
		LevelDelegates.Instance.ReachedDestination += this.customerReachedDestination;
		LevelDelegates.Instance.CustomerInTaxi += this.customerInTaxi;
	}

	public void InitLevel()
	{
		// Picks the child by index: level 3 takes child 2. The loop below activates by the name
		// "Level_3" instead, so child order and names must agree.
		this.currentLevelGO = base.gameObject.transform.GetChild(this.currentLevel - 1).gameObject;
		this.levelTracks[this.currentLevel - 1].SetActive(true);
		for (int i = 0; i < base.gameObject.transform.childCount; i++)
		{
			if (base.gameObject.transform.GetChild(i).gameObject.name == "Level_" + this.currentLevel)
			{
				base.gameObject.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				base.gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		// Inside a level object, child 1 holds the pickup points and child 2 the drop-off points.
		// Only the child at currentPoint stays visible.
		this.levelPickingPoints = this.currentLevelGO.transform.GetChild(1).gameObject;
		for (int j = 0; j < this.levelPickingPoints.transform.childCount; j++)
		{
			if (j == this.currentPoint)
			{
				this.levelPickingPoints.transform.GetChild(j).gameObject.SetActive(true);
			}
			else
			{
				this.levelPickingPoints.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
		this.levelDropingPoints = this.currentLevelGO.transform.GetChild(2).gameObject;
		this.levelPickingPoints.SetActive(true);
		this.levelDropingPoints.SetActive(false);
		this.currentLevelModel = this.currentLevelGO.GetComponent<LevelModel>();
		// Raised only after points and the LevelModel are set, so listeners see a finished setup.
		LevelDelegates.Instance.LevelHasSet(this.currentLevelGO);
		// Sets per-level camera height and angle. A level outside 1–15 keeps the camera's previous
		// values.
		switch (this.currentLevel)
		{
		case 1:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 2:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 3:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 35f;
			break;
		case 4:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 5:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 35f;
			break;
		case 6:
			BikeCamera.instance.height = 3f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 7:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 35f;
			break;
		case 8:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 9:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 10:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 11:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 40f;
			break;
		case 12:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 35f;
			break;
		case 13:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 35f;
			break;
		case 14:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 15f;
			break;
		case 15:
			BikeCamera.instance.height = 1.5f;
			BikeCamera.instance.Angle = 25f;
			break;
		}
	}

	public void TimeStart()
	{
		// Reads the time limit from the current pickup point's PointModel, so InitLevel must have
		// run first.
		this.currentPointModel = this.levelPickingPoints.transform.GetChild(this.currentPoint).gameObject.GetComponent<PointModel>();
		GameDelegates.Instance.ShowTimer(this.currentPointModel.numSec);
		GameDelegates.Instance.InitTimer();
	}

	private void FadeInFadeOut_Effect()
	{
		// Creates a new fade object on each call.
		UnityEngine.Object.Instantiate(this.levelLoadFadeObj).GetComponent<LevelLoadFade>().FadeAndLoadLevel2(Color.black, 1f, true);
	}

	public void userReachedCustomer()
	{
		this.FadeInFadeOut_Effect();
		this.levelPickingPoints.SetActive(false);
		GameDelegates.Instance.ResetBikeControls();
		// Runs customerInTaxi through the event, which reveals the drop-off point with the same
		// index as the pickup.
		LevelDelegates.Instance.CustomerInTaxi();
		VehicleDelegates.Instance.ShowBikeCustomers();
	}

	public void customerInTaxi()
	{
		// The drop-off child at index currentPoint pairs with the pickup child at that index.
		this.levelDropingPoints.SetActive(true);
		for (int i = 0; i < this.levelDropingPoints.transform.childCount; i++)
		{
			if (i == this.currentPoint)
			{
				this.levelDropingPoints.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				this.levelDropingPoints.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		VehicleDelegates.Instance.InitiateOtherVehicle();
	}

	public void customerReachedDestination()
	{
		// Once time has run out, later arrivals neither advance the point nor award success.
		if (this.timeOver)
		{
			return;
		}
		this.currentPoint++;
		// The level succeeds only after the last drop-off. For example, with numOfCustomer 3, the
		// third arrival takes currentPoint from 2 to 3 and ends the level. Earlier arrivals show the
		// pickup point of the advanced index, as InitLevel does.
		if (this.currentPoint == this.currentLevelModel.numOfCustomer)
		{
			this.levelDropingPoints.SetActive(false);
			GameDelegates.Instance.ShowLevelSuccessDialog();
			GameDelegates.Instance.ManageCoinBar(100);
			this.customerReached = true;
			GameDelegates.Instance.StopTimerAnim();
			this.FadeInFadeOut_Effect();
			VehicleDelegates.Instance.HideBikeCustomers();
		}
		else
		{
			this.levelDropingPoints.SetActive(false);
			VehicleDelegates.Instance.HideBikeCustomers();
			this.levelPickingPoints.SetActive(true);
			for (int i = 0; i < this.levelPickingPoints.transform.childCount; i++)
			{
				this.levelPickingPoints.transform.GetChild(i).gameObject.SetActive(i == this.currentPoint);
			}
		}
	}

	public void Through()
	{
	}

	public void TimeOver(string timeType)
	{
		// Once the level has succeeded, later timer events are ignored.
		if (this.customerReached)
		{
			return;
		}
		this.timeOver = true;
		this.levelPickingPoints.SetActive(false);
		this.levelDropingPoints.SetActive(false);
		// "time_over" counts as success only on spy or criminal levels, while "caught" always
		// succeeds. The separate check below handles "fuel" and "time" as failure screens. For
		// "time_over" on any other level, the method only hides the points.
		if (timeType == "time_over")
		{
			if (this.currentLevelModel.isSpy)
			{
				GameDelegates.Instance.ShowLevelSuccessDialog();
				GameDelegates.Instance.ManageCoinBar(100);
				this.customerReached = true;
				GameDelegates.Instance.StopTimerAnim();
			}
			else if (this.currentLevelModel.isCriminal)
			{
				GameDelegates.Instance.ShowLevelSuccessDialog();
				GameDelegates.Instance.ManageCoinBar(100);
				this.customerReached = true;
				GameDelegates.Instance.StopTimerAnim();
			}
		}
		else if (timeType == "caught")
		{
			GameDelegates.Instance.ShowLevelSuccessDialog();
			GameDelegates.Instance.ManageCoinBar(100);
			this.customerReached = true;
			GameDelegates.Instance.StopTimerAnim();
		}
		if (timeType == "fuel")
		{
			GameDelegates.Instance.ShowFuelEndedScreen();
		}
		else if (timeType == "time")
		{
			GameDelegates.Instance.ShowTimeOverScreen();
		}
	}

	public GameObject[] levelTracks;

	public GameObject levelLoadFadeObj;

	public int currentLevel;

	/// <summary>
	/// Zero-based index shared by pickup and drop-off children. It rises by one per delivered
	/// customer.
	/// </summary>
	private int currentPoint;

	private GameObject currentLevelGO;

	private GameObject levelPickingPoints;

	private GameObject levelDropingPoints;

	private LevelModel currentLevelModel;

	private PointModel currentPointModel;

	/// <summary>
	/// Set on any success path. After that, TimeOver returns early.
	/// </summary>
	private bool customerReached;

	/// <summary>
	/// Set by TimeOver, so customerReachedDestination returns early.
	/// </summary>
	private bool timeOver;

	public GameObject TrafficJam;

	public GameObject TrafficJam2;

	public static LevelController _instance;
}
