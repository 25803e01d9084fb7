using UnityEngine;

/// <summary>
/// On the bike: when the stuck check fires for the spider bike, it raises the event that shows the
/// rate-us dialog.
/// </summary>
public class BikeAnimation : MonoBehaviour {

	public delegate void mydelegateForRateUs();
	public static event mydelegateForRateUs spiderBikeRespaw_rateUsShowEvent;

	void OnEnable () {
		BikeStuckHandler.StuckEventSpiderBike += SpiderBikeStuck;
	}

	void OnDisable () {
		BikeStuckHandler.StuckEventSpiderBike -= SpiderBikeStuck;
	}

	void SpiderBikeStuck () {
		if (spiderBikeRespaw_rateUsShowEvent != null) {
			spiderBikeRespaw_rateUsShowEvent.Invoke ();
		}
	}
}
