using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TurnTheGameOn.ArrowWaypointer;


//This Script Manages all the Checkpoints created
public class CheckPoints_Missions_Manager : MonoBehaviour {


	/// <summary>
	/// Set in Awake; the last instance to wake wins.
	/// </summary>
	public static CheckPoints_Missions_Manager Instance {get; set;}

	[Header("Empty GameObjects Start Positions")]
	public Transform[] startPositionPlayer;					// Array of Transform positions ( Empty GameObjects ) for set the Player (Vehicle) to the IN GAME start positions


	[Header("Checkpoints Start GameObjects")]
	public GameObject[] checkpointsMissionsStart;			// All the Start GameObjects "Checkpoints Start 1-2- 3..." are placed in this array to handle their states

	[Header("Checkpoints MISSIONS GameObjects")]
	public GameObject[] checkpointsMissions;				// All the Checkpoint GameObjects "Checkpoint Missions 1-2- 3..." are placed in this array to handle their states

	[Header("Checkpoint Mission details")]
	public GameObject[] waypointController;					// Array of all waypointControllers attached to each Mission details

	[Header("Checkpoints Money Rewards")]
	public int[] missionReward;								// Array of money ints for the player's reward of each Mission.

	[Header("CheckPoints_Missions_Manager >> All Checkpoints Starters GameObject")]
	public GameObject allCheckpointsStarters;				// This is the Parent GameObject "AllCheckpointsStarters" containing all the mission Starter(with Sphere Colliders, etc)

	public GameObject allCoinMissionsStarters;

	[Header("Canvases")]
	public GameObject checkpointsCanvas;					// CheckpointCanvas1 (with all the child UI stuff) and "CheckpointCanvas2, ..." CheckpointCanvas3, etc
	public GameObject countWaypointsCanvas;
	public Image countImage;

	[Header("Timer")]
	public GameObject timerCanvas;							// timerCanvas1 and "timerCanvas2, ..." timerCanvas3, etc

	[Header("Set Time for each Mission")]
	public float[] timeToCompleteMission;					// Array containing each Checkpoint time

	[Header("Start")]										// Here is where all the window, buttons, text are referenced for the Checkpoitns Starter Window
	public GameObject StartMissionContainer;
	public Text missionTitleText;							// Mission 1 (Title for Starter Window)
	public Text moneyRewardText;							// $ 2,500 (Reward Text for Starter Window)

	public Text missionDescriptionText;						// Description Text for Starter Window

	public Button startMissionButton;						// Start BUTTON (Starter Window)
	public GameObject countdownPanel;						// CountDown Panel for the Starter Window (3 - 2 - 1 - Go)
	public Text countdownText;								// Countdown text for the Panel

	[Header("Quit Mission Button")]
	public Button quitMission;								// Quit mission Button, top-right of the in-Game HUD

	[Header("Finish")]										// Here is where all the window, buttons, text are referenced for the Checkpoitns Finish/Complete Window
	public GameObject FinishMissionContainer;
	public Text missionTitleTextFinish;						// Title for the Finish/Complete Window
	public Button claimRewardButton;						// CLAIM Button for the reward without watching a video
	public Button claimDoubleRewardButton;					// CLAIM 2X Button for the reward while watching a video Advert
	public Text rewardAmountText;							// Text ($1,000) for player reward inside the CLAIM button
	public Text doubleRewardAmountText;						// Text ($2,000) for player reward inside the CLAIM 2X button

	[Header("FAIL")]										// Here is where all the window, buttons, text are referenced for the Checkpoitns Finish/During Window
	public GameObject FailMissionContainer;
	public Text missionFailTitleText;						// Title for the Finish/During Window

	public Button failedMoreTimeButton;						// RESUME Button for the Finish/During Window to continue the Mission from the same point in time (not reseting it)
	public Button failedRestartButton;						// RESTART Button for the Finish/During Window to restart the Mission
	public Button failedQuitButton;							// QUIT Button for the Finish/During Window to return to the Garage/Showroom but with the mission as undone/completed
	

	[Header("Mission details")]
	public GameObject waypointArrow;						// We reference all the different Arrow Waypointers for each mission


	[SerializeField]
	int activeMissionID;							// Controls all the Mission IDs



	/// <summary>
	/// Holds the old saved completion array while it is copied into one resized to the current
	/// mission count.
	/// </summary>
	int[] tempArray;													// This is a TEMPORAL ARRAY to sotre the Int Values for each Mission.

	public GameObject noVideosAvailablePanel;			// Panel for showing the Message ('No Videos Available') in case the videoAds are not available for any possible reason.


		void Awake()
	{
		Instance = this;		// access to the script from other scripts

		// This If-loop is IMPORTANT for the script to create the Array of "int[] missionCompleted;" with the same lenght as the checkpoints available, so it can store the Int value (Bool)
		if (SaveManager.Instance.state.checkPointsMissionsInitialized == 0)
		{
			SaveManager.Instance.state.checkpointsMission	= new int[checkpointsMissionsStart.Length];

			for (int i = 0; i < checkpointsMissionsStart.Length; i++)
			{
				SaveManager.Instance.state.checkpointsMission[i] = 0;		// zero stands for FALSE  (or Uncompleted Mission)
			}

			SaveManager.Instance.state.checkPointsMissionsInitialized = 3;	// 0 means the array is not initialized yet, 3 means the array is initialized with the right lengs
		}
	}

	void Start()
	{
		// This If-loop is IMPORTANT for the script to populate ("copy past data") to the NEW Array of "int[] missionCompleted;" lengh value (Bool).
		if (SaveManager.Instance.state.checkpointsMission.Length != checkpointsMissionsStart.Length)
		{
			tempArray = SaveManager.Instance.state.checkpointsMission;		// Store current values in temp

			SaveManager.Instance.state.checkpointsMission	= new int[checkpointsMissionsStart.Length];


			for (int i = 0; i < checkpointsMissionsStart.Length; i++)
			{
				// Example: an old length of 3 and a new length of 5 copies indices 0 to 2; indices
				// 3 and 4 keep the 0 that new int[] already holds.
				if (i < tempArray.Length)					// if the PlayerPrefs array is shorter, populate wiyh prAveValues for the respective index, within the range..
					{ SaveManager.Instance.state.checkpointsMission[i] = tempArray[i]; }

				else if (i > tempArray.Length)				// ...and then populate the rest of the array with new index and zero int values, so to add more elements
					{ SaveManager.Instance.state.checkpointsMission[i] = 0; }	        //zero stands for FALSE  " (or Uncompleted Mission) "
			}
		}

		// This for-loop will deactivate the mission chekpoint if it has been cleared (completed)
		for (int i=0; i<checkpointsMissionsStart.Length; i++)
		{
			if (SaveManager.Instance.IsCheckpointMissionCompleted(i) == true)
				{ checkpointsMissionsStart[i].SetActive(false); }

			else
				{ checkpointsMissionsStart[i].SetActive(true); }
		}

		// At the beginning, all the Mission checkpoint UI windows will be set deactivated
		countWaypointsCanvas.GetComponent<Canvas>().enabled = false;
		checkpointsCanvas.GetComponent<Canvas>().enabled = false;
		StartMissionContainer.SetActive(false);					// This is the Start Mission window with Title, money reward, START and QUIT Button.
		FinishMissionContainer.SetActive(false);				// Mission Completed
		FailMissionContainer.SetActive(false);					// Mission Failed
		timerCanvas.GetComponent<Canvas>().enabled = false;

		// The panel is optional; every use of it checks for null first.
		if (noVideosAvailablePanel)			// For avoiding NULL reference errors if the variable/gameObject is not asigned in the editor
		{ noVideosAvailablePanel.SetActive(false); }
	}

	
	// This function is used to SHOW the Mission Start Window. This is just a UI window description, resun, etc. Activate Mission part/object to collect/etc is in another function
	public void ShowStartMissionUI(int ID)
	{

		activeMissionID = ID;				// by just setting this ID variable as Activemission, we change the Mission Container UI's "Mission Number, Money Reward" using string.format
		StartMissionContainer.SetActive(true);
		FinishMissionContainer.SetActive(false);
		FailMissionContainer.SetActive(false);

		missionTitleText.text = string.Format("{0} {1}", "Checkpoints", (activeMissionID + 1));							// Checkpoints: 1,2,3,...,33
		// Example: a reward of 2500000 shows as "Reward: $ 2,500,000". With this format a reward
		// of 0 prints as an empty string.
		moneyRewardText.text = string.Format("{0} {1}", "Reward: $", missionReward[activeMissionID].ToString("###,###,###,###") );			// Reward: $ 2,500,000

		missionDescriptionText.text = "Complete all the checkpoints!";

		checkpointsCanvas.GetComponent<Canvas>().enabled = true;
	}

	public void HideStartMissionUI()
	{
		checkpointsCanvas.GetComponent<Canvas>().enabled = false;
		StartMissionContainer.SetActive(false);
	}



	// WHen the Player Button "Start" is pressed, this is the function to be executed.  Also to disable the quit button player can do in the middle of the mission.
	// Also in this function is defned how the chckpoints will work if they need to need the same car or something else variation 
	// By default, ALL models can be collected
	// Once the player has QUIT the mission, all progress should be reset. 
	public void StartMission(int ID)
	{
		activeMissionID = ID;

		HideStartMissionUI();

		CountdownTimer.Instance.isCheckpointsMission = true;
		CountdownTimer.Instance.isCollectCoinsMission = false;
		CountdownTimer.Instance.SetMissionTime(timeToCompleteMission[activeMissionID]);

		MissionCountCollectables.Instance.isCheckpointsMission = true;
		MissionCountCollectables.Instance.isCollectCoinsMission = false;
		MissionCountCollectables.Instance.InitializeValues(activeMissionID);

		// Turns every checkpoint set off first so only the set for this mission is active.
		for (int i=0; i < checkpointsMissions.Length; i++)			// Sets all the checkpoint mission (DISABLED from when theu are checked, enables the right one for the current checkpoint mission)
		{
			checkpointsMissions[i].SetActive(false);
		}

		checkpointsMissions[activeMissionID].SetActive(true);

		// At the start of mission, all the Checkpoints mission start GameObjects, will be disabled
		 allCheckpointsStarters.SetActive(false);
 		 allCoinMissionsStarters.SetActive(false);

		StartCoroutine(Countdown());
	}



	/// <summary>
	/// Each step takes 0.5 s, so the countdown from "3" to "Go" takes 2.5 s before the timer
	/// starts. WaitForSeconds uses scaled time, so it stalls while timeScale is 0.
	/// </summary>
	IEnumerator Countdown()
	{
		countdownPanel.SetActive(true);
		countdownText.color = Color.white;

		countdownText.text = "3";
		yield return new WaitForSeconds(0.5f);
		// Plays the tick sound once each number has been on screen.
		countdownText.gameObject.GetComponent<AudioSource>().Play();

		countdownText.text = "2";
		yield return new WaitForSeconds(0.5f);
		countdownText.gameObject.GetComponent<AudioSource>().Play();

		countdownText.text = "1";
		yield return new WaitForSeconds(0.5f);
		countdownText.gameObject.GetComponent<AudioSource>().Play();

		countdownText.text = "0";
		yield return new WaitForSeconds(0.5f);
		countdownText.gameObject.GetComponent<AudioSource>().Play();

		countdownText.text = "Go";
		countdownText.color = Color.green;
		yield return new WaitForSeconds(0.5f);


		countdownPanel.SetActive(false);

		AfterCountdown();		// We call this function here, afterthe countdown is finished, so it activates the other functions taking place after the Countdown
	}



	void AfterCountdown()
	{

		waypointArrow.SetActive(true);

		timerCanvas.GetComponent<Canvas>().enabled = true;
		countWaypointsCanvas.GetComponent<Canvas>().enabled = true;

		// The timer runs only after the countdown, so the mission time does not start during the
		// count.
		CountdownTimer.Instance.runTimer = true;

		quitMission.gameObject.SetActive(true);
		// Listeners are cleared first because this runs on every start, and stacking would call
		// QuitMission several times.
		quitMission.onClick.RemoveAllListeners();
		quitMission.onClick.AddListener(() => {QuitMission();});
	}



	// Shows the Mission Completed window with the normal and the double (video) reward, and pauses the game
	public void ShowFinishMissionUI(int ID)
	{
		CountdownTimer.Instance.runTimer = false;

		activeMissionID = ID;
		FinishMissionContainer.SetActive(true);
		FailMissionContainer.SetActive(false);
		StartMissionContainer.SetActive(false);

		missionTitleTextFinish.text = string.Format("{0} {1} {2}", "Checkpoints", (activeMissionID + 1), "Completed!");
		rewardAmountText.text = string.Format("{0} {1}", "$", missionReward[activeMissionID].ToString("###,###,###,###"));
		// Example: a reward of 1000 shows as "$ 1,000" on CLAIM and "$ 2,000" on CLAIM 2X.
		doubleRewardAmountText.text = string.Format("{0} {1}", "$", (missionReward[activeMissionID] * 2).ToString("###,###,###,###"));

		checkpointsCanvas.GetComponent<Canvas>().enabled = true;

		// Buttons are rebound on every show so they act on the current mission ID.
		claimRewardButton.onClick.RemoveAllListeners();
		claimDoubleRewardButton.onClick.RemoveAllListeners();
		claimRewardButton.onClick.AddListener(() => {GetMissionReward();});
		claimDoubleRewardButton.onClick.AddListener(() => {GetDoubleReward();});

		waypointArrow.SetActive(false);

		AudioListener.pause = true;
		// A time scale of 0 stops physics and scaled time; whichever button is used next sets it
		// back to 1.
		Time.timeScale = 0f;

		quitMission.gameObject.SetActive(false);
		countWaypointsCanvas.GetComponent<Canvas>().enabled = false;
	}



	// Shows the Mission Failed window with the MORE TIME, RESTART and QUIT buttons, and pauses the game
	public void ShowFailMissionUI()
	{
		CountdownTimer.Instance.runTimer = false;

		FailMissionContainer.SetActive(true);
		FinishMissionContainer.SetActive(false);
		StartMissionContainer.SetActive(false);

		missionFailTitleText.text = string.Format("{0} {1} {2}", "Mission", (activeMissionID + 1), "Failed!");

		checkpointsCanvas.GetComponent<Canvas>().enabled = true;

		failedMoreTimeButton.onClick.RemoveAllListeners();
		failedRestartButton.onClick.RemoveAllListeners();
		failedQuitButton.onClick.RemoveAllListeners();
		failedMoreTimeButton.onClick.AddListener(() => {MoreTimeAds();});
		failedRestartButton.onClick.AddListener(() => {RestartMission();});
		failedQuitButton.onClick.AddListener(() => {QuitMission();});

		AudioListener.pause = true;
		Time.timeScale = 0f;

		quitMission.gameObject.SetActive(false);
	}

	public void HideFinishMissionUI()
	{
		checkpointsCanvas.GetComponent<Canvas>().enabled = false;
		FinishMissionContainer.SetActive(false);
	}



	// Quits the current mission, resets its waypoints and enables again all the mission starters
	public void QuitMission()
	{
		quitMission.gameObject.SetActive(false);
		FailMissionContainer.SetActive(false);
		checkpointsCanvas.GetComponent<Canvas>().enabled = false;

		AudioListener.pause = false;
		Time.timeScale = 1f;

		checkpointsMissions[activeMissionID].SetActive(false);
		checkpointsMissionsStart[activeMissionID].SetActive(true);

		allCheckpointsStarters.SetActive(true);
		allCoinMissionsStarters.SetActive(true);

		waypointController[activeMissionID].GetComponent<WaypointController>().ResetMission();
		waypointArrow.SetActive(false);

		timerCanvas.GetComponent<Canvas>().enabled = false;
		CountdownTimer.Instance.runTimer = false;
		countWaypointsCanvas.GetComponent<Canvas>().enabled = false;
	}

	/// <summary>
	/// Unpauses the game first so the countdown coroutine started inside StartMission can advance.
	/// </summary>
	public void RestartMission()
	{
		AudioListener.pause = false;
		Time.timeScale = 1f;

		FailMissionContainer.SetActive(false);
		checkpointsCanvas.GetComponent<Canvas>().enabled = false;
		quitMission.gameObject.SetActive(false);

		waypointController[activeMissionID].GetComponent<WaypointController>().ResetMission();

		StartMission(activeMissionID);

		// runTimer is turned off here; AfterCountdown turns it back on when the countdown ends.
		CountdownTimer.Instance.runTimer = false;
	}



	// MORE TIME button: shows a rewarded video (if available) to give the player extra time
	public void MoreTimeAds()
	{
		// Without a network connection no ad is requested and only the no-videos panel is shown.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (noVideosAvailablePanel)
			{ noVideosAvailablePanel.SetActive(true); }
		}
		else if (Advertisements.Instance.IsRewardVideoAvailable())
		{
			Advertisements.Instance.ShowRewardedVideo(MoreTimeVideoComplete);
		}
		else if (noVideosAvailablePanel)
		{
			noVideosAvailablePanel.SetActive(true);
		}
	}

	/// <summary>
	/// Extra time is given only when the ad was watched to the end.
	/// </summary>
	void MoreTimeVideoComplete(bool completed)
	{
		if (completed)
		{
			MoreTime();
		}
	}

	/// <summary>
	/// Gives a fixed 60 seconds whatever the mission's own time was. The timer is stopped while the
	/// new time is set, then started again.
	/// </summary>
	public void MoreTime()
	{
		FailMissionContainer.SetActive(false);

		// Resets the mission's waypoints before the new time is given.
		waypointController[activeMissionID].GetComponent<WaypointController>().ResetMission();

		CountdownTimer.Instance.runTimer = false;
		CountdownTimer.Instance.SetMissionTime(60f);
		CountdownTimer.Instance.runTimer = true;

		AudioListener.pause = false;
		Time.timeScale = 1f;
	}



	// CLAIM button: gives the normal reward and marks the mission as completed
	public void GetMissionReward()
	{
		// Pays the normal reward and records the mission as completed in the save.
		SaveManager.Instance.CheckpointMissionCompleted(missionReward[activeMissionID], activeMissionID);

		checkpointsCanvas.GetComponent<Canvas>().enabled = false;
		timerCanvas.GetComponent<Canvas>().enabled = false;

		checkpointsMissions[activeMissionID].SetActive(false);
		// A claimed mission's starter stays hidden, the same as the completed-mission check at
		// scene start.
		checkpointsMissionsStart[activeMissionID].SetActive(false);

		allCheckpointsStarters.SetActive(true);
		allCoinMissionsStarters.SetActive(true);

		AudioListener.pause = false;
		Time.timeScale = 1f;
	}

	// CLAIM 2X button: shows a rewarded video to give the double reward
	public void GetDoubleReward()
	{
		if (Advertisements.Instance.IsRewardVideoAvailable())
		{
			Advertisements.Instance.ShowRewardedVideo(VideoCompleteCash);
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			AdManager.Instance.noInternetPanel.SetActive(true);
		}
		else
		{
			AdManager.Instance.noVideosAvailablePanel.SetActive(true);
		}
	}

	void VideoCompleteCash(bool completed)
	{
		if (completed)
		{
			// Pays double and marks the mission completed (3) directly in the save state, then
			// saves.
			SaveManager.Instance.state.money += missionReward[activeMissionID] * 2;
			SaveManager.Instance.state.checkpointsMission[activeMissionID] = 3;		// 3 stands for TRUE (Completed Mission)
			SaveManager.Instance.Save();

			UpdateMoneyGarage.Instance.UpdateMoneyText();

			HideFinishMissionUI();

			checkpointsMissions[activeMissionID].SetActive(false);
			checkpointsMissionsStart[activeMissionID].SetActive(false);

			allCheckpointsStarters.SetActive(true);
			allCoinMissionsStarters.SetActive(true);

			timerCanvas.GetComponent<Canvas>().enabled = false;

			AudioListener.pause = false;
			Time.timeScale = 1f;
		}

		// Unpauses even when the ad was not finished. The finish window stays open so the player
		// can still claim.
		AudioListener.pause = false;
		Time.timeScale = 1f;
	}
}
