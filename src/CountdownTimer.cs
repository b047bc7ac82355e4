/*
 * Counts a mission's remaining time down each frame and shows it as minutes and seconds. Mission
 * managers set the time with SetMissionTime and switch runTimer on and off. When time runs out,
 * the timer stops itself and calls the fail UI of whichever manager its mission flags name,
 * checking the checkpoints flag first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour {


	public static CountdownTimer Instance { get; set; }
	float timeLeft;
	[HideInInspector]
	public float missionTimeLimit;
	public Text timerText;
	int min;
	int sec;
	bool isTimerSoundPlaying;

	public bool runTimer;
	public bool isCheckpointsMission;
	public bool isCollectCoinsMission;

	void Awake (){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		timeLeft = missionTimeLimit;
		timerText.color = Color.white;
		isCheckpointsMission = false;
		isCollectCoinsMission = false;
	}
	
	// Update is called once per frame
	void Update () {

		// The cast applies before the division, so 75.4 seconds gives min 1 and sec 15, shown as
		// 01:15. The text shows the value from before this frame's decrement.
		min = (int)timeLeft / 60;
		sec = (int)timeLeft % 60;

		if (runTimer) {
			if (timeLeft > 0) {
				timeLeft -= Time.deltaTime;
			} else {//out of time
				timeLeft = 0;
				OutOfTime();
			}

			if (timeLeft > 10) {
				timerText.color = Color.white;
			}


			// Below ten seconds the sound replays about once a second, because WaitOneSec clears
			// the flag one second later.
			if (!isTimerSoundPlaying && timeLeft < 10) {
				timerText.color = Color.yellow;
				PlayTimerSound ();
			}
		}

		timerText.text = string.Format("{0:00}:{1:00}", min, sec); 

	}

	public void SetMissionTime(float MissionTime){
		timeLeft = MissionTime;
	}

	void OutOfTime(){
		runTimer = false;

		if (isCheckpointsMission) {
			CheckPoints_Missions_Manager.Instance.ShowFailMissionUI ();
		} else if (isCollectCoinsMission) {
			CollectCoins_Missions_Manager.Instance.ShowFailMissionUI ();
		}
	}

	void PlayTimerSound(){
		isTimerSoundPlaying = true;
		timerText.gameObject.GetComponent<AudioSource> ().Play ();
		StartCoroutine (WaitOneSec ());
	}

	IEnumerator WaitOneSec(){
		yield return new WaitForSeconds (1);
		isTimerSoundPlaying = false;
	}

}
