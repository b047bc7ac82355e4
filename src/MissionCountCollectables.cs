using UnityEngine;
using UnityEngine.UI;

using TurnTheGameOn.ArrowWaypointer; //This can be used to call functions from waypoint controller script

public class MissionCountCollectables : MonoBehaviour {

	//Total distances between the points
	public int checkpointsTotal;

	//Checkpoints completed by player
	public int checkpointsCompleted;

	public WaypointController waypointControllerScript;

	public Text checkpointsGUIText;
	public Image icon;

	public bool isCheckpointsMission;
	public bool isCollectCoinsMission;

	public static MissionCountCollectables Instance { get; set; }

	void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		isCheckpointsMission = false;
		isCollectCoinsMission = false;
	}

	//Assign waypoint controller and initialize values with mission ID
	public void InitializeValues (int ID)
	{
		checkpointsCompleted = 0; //initialize to 0, meaning not collected anything yet

		if (isCheckpointsMission) {
			waypointControllerScript = CheckPoints_Missions_Manager.Instance.waypointController [ID].GetComponent<WaypointController> ();
		} else if (isCollectCoinsMission) {
			waypointControllerScript = CollectCoins_Missions_Manager.Instance.waypointController [ID].GetComponent<WaypointController> ();
			icon.gameObject.SetActive (true);
		}

		if (waypointControllerScript != null) {
			//total checkpoints is equal to total waypoints inside waypoint controller
			checkpointsTotal = waypointControllerScript.TotalWaypoints;
			// and checkpoints completed is equal to next waypoint value (if nextWP = 0 that means not any checkpoint is found, if nextWP = 1 that means user has found the first checkpoint and the arrow is pointing to second checkpoints)
			checkpointsCompleted = waypointControllerScript.nextWP;
		}

		if (isCheckpointsMission) {
			checkpointsGUIText.text = string.Format ("{0} / {1}", checkpointsCompleted, checkpointsTotal);
		} else if (isCollectCoinsMission) {
			// Coin missions show one fewer than the waypoint total. Example: 6 waypoints show "0 /
			// 5".
			checkpointsGUIText.text = string.Format ("{0} / {1}", checkpointsCompleted, (checkpointsTotal-1));
		}
	}

	//Update UI text
	public void UpdateCheckpointsText()
	{
		// nextWP counts the waypoint being targeted, so one is subtracted and the result is
		// clamped at 0.
		checkpointsCompleted = waypointControllerScript.nextWP-1;
		if (checkpointsCompleted <= 0) {
			checkpointsCompleted = 0;
		}
		if (isCheckpointsMission) {
			checkpointsGUIText.text = string.Format ("{0} / {1}", checkpointsCompleted, checkpointsTotal);
		} else if (isCollectCoinsMission) {
			checkpointsGUIText.text = string.Format ("{0} / {1}", checkpointsCompleted, (checkpointsTotal-1));
		}
	}

	void OnEnable (){
		checkpointsCompleted = 0;
	}
}
