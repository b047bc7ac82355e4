using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//This script manages collect coins missions (ID, UI canvases, messages ...)

public class CollectCoins_Missions_Manager : MonoBehaviour {

	//INITIALIZE ON START
	[HeaderAttribute("Empty GameObjects Start Positions")]
	public Transform[] startPositionPlayer;

	[HeaderAttribute("Start Mission GameObjects")]
	public GameObject[] collectCoinsMissionsStart;

	[HeaderAttribute("MISSIONS GameObjects")]
	public GameObject[] collectCoinsMissions;

	[HeaderAttribute("Mission details")]
	public GameObject[] waypointController;

	[HeaderAttribute("Money Rewards")]
	public int[] missionReward;

	[HeaderAttribute("Mission Starters GAMEOBJECTs")]
	public GameObject allCoinMissionsStarters;
	public GameObject allCheckpointsStarters;

	[HeaderAttribute("Canvases")]
	public GameObject missionsCanvas;
	public GameObject countWaypointsCanvas;
	public Image countImage;

	[HeaderAttribute("Timer")]
	public GameObject timerCanvas;

	[HeaderAttribute("Set Time for each Mission")]
	public float[] timeToCompleteMission;


	[HeaderAttribute("Start")]
	public GameObject StartMissionContainer; 
	public Text missionTitleText;
	public Text moneyRewardText;
	public Text missionDescriptionText;
	public Button startMissionButton;
	public GameObject countdownPanel;
	public Text countdownText;

	[HeaderAttribute("Quit Mission Button")]
	public Button quitMission;

	[HeaderAttribute("Finish")]
	public GameObject FinishMissionContainer;
	public Text missionTitleTextFinish;
	public Button claimRewardButton;
	public Button claimDoubleRewardButton;
	public Text rewardAmountText;
	public Text doubleRewardAmountText;

	[HeaderAttribute("FAIL")]
	public GameObject FailMissionContainer; 
	public Text missionFailTitleText;
	public Button failedMoreTimeButton;
	public Button failedRestartButton;
	public Button failedQuitButton;

	[HeaderAttribute("Mission details")]
	public GameObject waypointArrow;

	public static CollectCoins_Missions_Manager Instance { get; set; }

	[SerializeField]
	private int activeMissionID;

	private int[] tempArray;
	public GameObject noVideosAvailablePanel;

	/// <summary>
	/// The mission arrays (starters, missions, waypoint controllers, rewards, times) are indexed by
	/// the same mission ID, so they must all have the same length and order.
	/// </summary>
	void Awake (){
		Instance = this;

		//Initialize saved data 
		if (SaveManager.Instance.state.collectCoinsMissionsInitialized == 0) {
			SaveManager.Instance.state.collectCoinsMission = new int[collectCoinsMissionsStart.Length];
			for(int i=0; i<collectCoinsMissionsStart.Length; i++) {
				SaveManager.Instance.state.collectCoinsMission[i] = 0;
			}
			SaveManager.Instance.state.collectCoinsMissionsInitialized = 3;
		}
	}
	// Use this for initialization
	void Start () {

		// Resizes the saved progress when missions were added or removed, copying entries that
		// still fit. Example: 3 saved and 5 missions keeps 0..2, and new slots start as 0 from the
		// new array.
		if (SaveManager.Instance.state.collectCoinsMission.Length != collectCoinsMissionsStart.Length) {
			tempArray = SaveManager.Instance.state.collectCoinsMission;
			SaveManager.Instance.state.collectCoinsMission = new int[collectCoinsMissionsStart.Length];
			for(int i=0; i<collectCoinsMissionsStart.Length; i++) {
				if (i < tempArray.Length) {
					SaveManager.Instance.state.collectCoinsMission[i] = tempArray[i];
				} else if (i > tempArray.Length) {
					SaveManager.Instance.state.collectCoinsMission[i] = 0;
				} //else nothing...
			}
		}

		//check if mission is finished or not and enable or disable its starter accordingly
		for (int i = 0; i < collectCoinsMissionsStart.Length; i++) {
			// Completed missions hide their starter so they cannot be replayed.
			if (SaveManager.Instance.IsCollectCoinsMissionCompleted (i)) {
				collectCoinsMissionsStart [i].SetActive (false);
			} else {
				collectCoinsMissionsStart [i].SetActive (true);
			}
		}

		// All mission UI starts hidden until the player enters a starter.
		countWaypointsCanvas.GetComponent<Canvas>().enabled = false;
		missionsCanvas.GetComponent<Canvas>().enabled = false;
		StartMissionContainer.SetActive (false);
		FinishMissionContainer.SetActive (false);
		FailMissionContainer.SetActive (false);
		timerCanvas.GetComponent<Canvas> ().enabled = false;

		if (noVideosAvailablePanel) {
			noVideosAvailablePanel.SetActive (false);
		}
	}

	//SHOW START MISSION UI
	public void ShowStartMissionUI(int ID){
		activeMissionID = ID;
		StartMissionContainer.SetActive (true);
		FinishMissionContainer.SetActive (false);
		FailMissionContainer.SetActive (false);
		// IDs are zero based while titles are one based, so ID 0 shows as "Mission 1".
		missionTitleText.text = string.Format ("{0} {1}", "Mission", activeMissionID + 1);
		// A reward of 0 prints as an empty string with this format, because each # digit is
		// optional.
		moneyRewardText.text = string.Format ("{0} {1}", "Reward: $", missionReward[activeMissionID].ToString ("###,###,###,###"));
		missionDescriptionText.text = "Collect all the coins!";
		missionsCanvas.GetComponent<Canvas> ().enabled = true;
	}
	//HIDE START MISSION UI
	public void HideStartMissionUI(){
		missionsCanvas.GetComponent<Canvas> ().enabled = false;
		StartMissionContainer.SetActive (false);
	}

	//START MISSION
	public void StartMission(int ID){
		activeMissionID = ID;
		HideStartMissionUI ();

		//TIMER
		CountdownTimer.Instance.isCheckpointsMission = false;
		CountdownTimer.Instance.isCollectCoinsMission = true;
		CountdownTimer.Instance.SetMissionTime(timeToCompleteMission[activeMissionID]);


		//COUNT TEXT
		MissionCountCollectables.Instance.isCheckpointsMission = false;
		MissionCountCollectables.Instance.isCollectCoinsMission = true;
		MissionCountCollectables.Instance.InitializeValues(activeMissionID);

		//Activate mission waypoint controller
		for (int i = 0; i < collectCoinsMissions.Length; i++) {
			collectCoinsMissions [i].SetActive (false);
		}
		collectCoinsMissions [activeMissionID].SetActive (true);

		//SwitchOff mission starter objects
		allCoinMissionsStarters.SetActive(false);
		allCheckpointsStarters.SetActive(false);

		StartCoroutine (Countdown ());
	}

	//COUNTDOWN
	IEnumerator Countdown(){
		countdownPanel.SetActive(true);
		countdownText.color = Color.white;
		countdownText.text = "3";
		yield return new WaitForSeconds (0.5f);
		countdownText.gameObject.GetComponent<AudioSource> ().Play ();
		countdownText.text = "2";
		yield return new WaitForSeconds (0.5f);
		countdownText.gameObject.GetComponent<AudioSource> ().Play ();
		countdownText.text = "1";
		yield return new WaitForSeconds (0.5f);
		countdownText.gameObject.GetComponent<AudioSource> ().Play ();
		countdownText.text = "0";
		yield return new WaitForSeconds (0.5f);
		countdownText.gameObject.GetComponent<AudioSource> ().Play ();
		countdownText.text = "Go";
		countdownText.color = Color.green;
		yield return new WaitForSeconds (0.5f);
		countdownPanel.SetActive(false);
		AfterCountdown();
	}

	//Start mission after countdown
	void AfterCountdown(){
		//ACTIVATE TIMER, WAYPOINT ARROW and COUNTER CANVAS
		waypointArrow.SetActive(true);
		timerCanvas.GetComponent<Canvas> ().enabled = true;
		countWaypointsCanvas.GetComponent<Canvas>().enabled = true;
		CountdownTimer.Instance.runTimer = true;

		//Activate quit mission button in gameplay
		quitMission.gameObject.SetActive(true);
		// Listeners are cleared first because this runs on every start, and stacking would call
		// QuitMission several times.
		quitMission.onClick.RemoveAllListeners ();
		quitMission.onClick.AddListener (() => QuitMission());

	}

	//SHOW MISSION FINISHED UI
	public void ShowFinishMissionUI(int ID){

		CountdownTimer.Instance.runTimer = false;//Stop timer
		activeMissionID = ID;
		FinishMissionContainer.SetActive (true);
		FailMissionContainer.SetActive (false);
		StartMissionContainer.SetActive (false);
		missionTitleTextFinish.text = string.Format ("{0} {1} {2}", "Mission", activeMissionID + 1, "Completed!");
		Debug.Log (" missionTitleTextFinish.text CHANGED TO:  " + missionTitleTextFinish.text);
		rewardAmountText.text = string.Format ("{0} {1}", "$", (missionReward[activeMissionID]).ToString ("###,###,###,###"));
		doubleRewardAmountText.text = string.Format ("{0} {1}", "$", (missionReward[activeMissionID]*2).ToString ("###,###,###,###"));
		missionsCanvas.GetComponent<Canvas> ().enabled = true;

		// Buttons are rebound on every show so they act on the current mission ID.
		claimRewardButton.onClick.RemoveAllListeners ();
		claimDoubleRewardButton.onClick.RemoveAllListeners ();
		claimRewardButton.onClick.AddListener (() => GetMissionReward());
		claimDoubleRewardButton.onClick.AddListener (() => GetDoubleReward());

		//Hide waypoint arrow, pause the game, hide count and quit button UI
		waypointArrow.SetActive(false);
		AudioListener.pause = true; //Pause audio
		Time.timeScale = 0; //Stop game
		quitMission.gameObject.SetActive(false);
		countWaypointsCanvas.GetComponent<Canvas>().enabled = false;
	}

	//SHOW MISSION FAILED UI
	public void ShowFailMissionUI(){

		CountdownTimer.Instance.runTimer = false;//Stop timer

		FailMissionContainer.SetActive (true);
		FinishMissionContainer.SetActive (false);
		StartMissionContainer.SetActive (false);
		missionFailTitleText.text = string.Format ("{0} {1} {2}", "Mission", activeMissionID + 1, "Failed!");
		missionsCanvas.GetComponent<Canvas> ().enabled = true;

		failedMoreTimeButton.onClick.RemoveAllListeners ();
		failedRestartButton.onClick.RemoveAllListeners ();
		failedQuitButton.onClick.RemoveAllListeners ();
		failedMoreTimeButton.onClick.AddListener (() => MoreTimeAds());
		failedRestartButton.onClick.AddListener (() => RestartMission());
		failedQuitButton.onClick.AddListener (() => QuitMission());

		AudioListener.pause = true; //Pause audio
		Time.timeScale = 0; //Stop game

		//Disable quit button in game
		quitMission.gameObject.SetActive(false);

	}

	//HIDE MISSION FINISHED UI
	public void HideFinishMissionUI(){
		missionsCanvas.GetComponent<Canvas>().enabled = false;
		FinishMissionContainer.SetActive (false);
	}

	//QUIT CURRENT MISSION
	public void QuitMission(){
		
		//Disable quit button
		quitMission.gameObject.SetActive(false);
		//Disable Mission fail container
		FailMissionContainer.SetActive (false);

		//disable UI
		missionsCanvas.GetComponent<Canvas>().enabled = false;
		AudioListener.pause = false; //Play audio
		Time.timeScale = 1; //Start game

		//Disable current mission
		collectCoinsMissions [activeMissionID].SetActive (false);
		collectCoinsMissionsStart [activeMissionID].SetActive (true);//enable start again

		//reset current active waypoint controller
		allCoinMissionsStarters.SetActive(true);
		allCheckpointsStarters.SetActive(true);
		waypointController[activeMissionID].GetComponent<TurnTheGameOn.ArrowWaypointer.WaypointController>().ResetMission();
		waypointArrow.SetActive(false);

		//Disable timer
		timerCanvas.GetComponent<Canvas> ().enabled = false;
		CountdownTimer.Instance.runTimer = false;

		//Disable waypoint counter 
		countWaypointsCanvas.GetComponent<Canvas>().enabled = false;
	}

	//RESTART CURRENT MISSION
	public void RestartMission(){
		AudioListener.pause = false; //Play audio
		Time.timeScale = 1; //Start game

		//Disable Mission fail container
		FailMissionContainer.SetActive (false);

		//disable failed UI
		missionsCanvas.GetComponent<Canvas>().enabled = false;

		//Disable quit button
		quitMission.gameObject.SetActive(false);

		//reset current active waypoint controller
		waypointController[activeMissionID].GetComponent<TurnTheGameOn.ArrowWaypointer.WaypointController>().ResetMission();

		//Start mission again
		StartMission (activeMissionID);

		//Stop timer
		CountdownTimer.Instance.runTimer = false;
	}


	/// <summary>
	/// With no network or no ready video a panel is shown, and the fail screen stays up with time
	/// still frozen.
	/// </summary>
	public void MoreTimeAds(){		
		
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (noVideosAvailablePanel) {
				noVideosAvailablePanel.SetActive (true);
			}
		} else {
			if (Advertisements.Instance.IsRewardVideoAvailable ()) {
				Advertisements.Instance.ShowRewardedVideo (MoreTimeVideoComplete);
			} else { //internet is on but no available video or any other problem
				if (noVideosAvailablePanel) {
					noVideosAvailablePanel.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Extra time is given only when the video was watched to the end. A skipped video changes
	/// nothing.
	/// </summary>
	void MoreTimeVideoComplete(bool completed){
		if (completed) {
			MoreTime ();
		} 
	}

	//GIVE PLAYER ONE MORE MINUTE IF USER WATCHES THE FULL AD
	public void MoreTime(){

		//Hide Mission fail UI
		FailMissionContainer.SetActive (false);

		//reset current active waypoint controller
		waypointController[activeMissionID].GetComponent<TurnTheGameOn.ArrowWaypointer.WaypointController>().ResetMission();

		//Reset and stop current timer
		CountdownTimer.Instance.runTimer = false;

		//Allow one more minute
		CountdownTimer.Instance.SetMissionTime(60);

		//Start timer again
		CountdownTimer.Instance.runTimer = true;

		//Restart game
		AudioListener.pause = false; //Play audio
		Time.timeScale = 1; //Start game

	}


	//COMMITS MISSION TO BE COMPLETED REWARD PLAYER MONEY AND UNLOCK NEXT MISSION
	public void GetMissionReward(){

		SaveManager.Instance.CollectCoinsMissionCompleted (missionReward [activeMissionID], activeMissionID);//Reward user

		missionsCanvas.GetComponent<Canvas>().enabled = false;
		timerCanvas.GetComponent<Canvas> ().enabled = false;
		collectCoinsMissions [activeMissionID].SetActive (false);
		collectCoinsMissionsStart [activeMissionID].SetActive (false);

		//Switch on other missions
		allCoinMissionsStarters.SetActive(true);
		allCheckpointsStarters.SetActive(true);

		//restart the game
		AudioListener.pause = false; //Play audio
		Time.timeScale = 1; //Start game
	}

	//GET DOUBLE REWARD BUTTON
	public void GetDoubleReward(){
		if (Advertisements.Instance.IsRewardVideoAvailable ()) {
			Advertisements.Instance.ShowRewardedVideo (VideoCompleteCash);
		} else if (Application.internetReachability == NetworkReachability.NotReachable) {
			AdManager.Instance.noInternetPanel.SetActive (true);
		} else {
			AdManager.Instance.noVideosAvailablePanel.SetActive (true);
		}
	}

	/// <summary>
	/// Pays twice the mission reward. Example: a reward of 1,500 pays 3,000.
	/// </summary>
	void VideoCompleteCash(bool completed){
		if (completed) {
			SaveManager.Instance.state.money += missionReward[activeMissionID] * 2; //Reward user double
			SaveManager.Instance.state.collectCoinsMission[activeMissionID] = 3; //set the mission to be completed
			SaveManager.Instance.Save();

			UpdateMoneyGarage.Instance.UpdateMoneyText();

			HideFinishMissionUI ();
			collectCoinsMissions [activeMissionID].SetActive (false);
			collectCoinsMissionsStart [activeMissionID].SetActive (false);

			//Switch on other missions
			allCoinMissionsStarters.SetActive(true);
			allCheckpointsStarters.SetActive(true);
			timerCanvas.GetComponent<Canvas> ().enabled = false;
			//restart the game
			AudioListener.pause = false; //Play audio
			Time.timeScale = 1; //Start game
		}

		// Time and audio are resumed even when the video was not completed.
		AudioListener.pause = false; //Play audio
		Time.timeScale = 1; //Start game
	}

}
