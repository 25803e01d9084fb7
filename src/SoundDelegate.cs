using UnityEngine;
using System;

/// <summary>
/// GamePlay sound bus. It holds the scene's music and jingle sources and points each delegate at
/// play (true) or stop (false) of its source. StopBikeSounds and StartBikeSounds are left for a bike
/// sound to subscribe; their callers check them for null.
/// </summary>
public class SoundDelegate : MonoBehaviour {

	public static SoundDelegate Instance;

	public AudioSource gamePlayNormal, criminalChase, policeChase, levelSuccess, levelFail;

	public Action<bool> GamePlayNormalSound;
	public Action<bool> GamePlayCriminalChaseSound;
	public Action<bool> GamePlayPoliceChaseSound;
	public Action<bool> LevelSuccessSound;
	public Action<bool> LevelFailSound;
	public Action StopBikeSounds;
	public Action StartBikeSounds;

	void Awake () {
		Instance = this;
		GamePlayNormalSound = play => PlayOrStop (gamePlayNormal, play);
		GamePlayCriminalChaseSound = play => PlayOrStop (criminalChase, play);
		GamePlayPoliceChaseSound = play => PlayOrStop (policeChase, play);
		LevelSuccessSound = play => PlayOrStop (levelSuccess, play);
		LevelFailSound = play => PlayOrStop (levelFail, play);
	}

	void PlayOrStop (AudioSource source, bool play) {
		if (play) {
			source.Play ();
		} else {
			source.Stop ();
		}
	}
}
