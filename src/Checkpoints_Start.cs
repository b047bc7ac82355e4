using UnityEngine;
using System.Collections;



/// <summary>
/// Mission starter trigger: entering opens the start window and hooks the Start button to this
/// mission's ID.
/// </summary>
public class Checkpoints_Start : MonoBehaviour {


	[Header("Checkpoint Mission ID")]
	public int checkpointMissionId ;		    // We need to input the number here on the inspector for each different mission ID: 
		
	bool isTriggered;							// Wp we can just enable, with just ONE checkpoint starter script (like now), THREE checkpoints finishes

	// Use this for initialization
	void Start()
	{
		isTriggered = false;
		CheckPoints_Missions_Manager.Instance.HideStartMissionUI();

	}

	void OnTriggerEnter(Collider obj)
	{
		if (isTriggered == false)
		{
			if (obj.gameObject.tag == "Player")
			{
				CheckPoints_Missions_Manager.Instance.ShowStartMissionUI(checkpointMissionId);
				// The previous starter's listener is replaced so the button starts only this
				// mission.
				CheckPoints_Missions_Manager.Instance.startMissionButton.onClick.RemoveAllListeners();
				CheckPoints_Missions_Manager.Instance.startMissionButton.onClick.AddListener(() => { CheckPoints_Missions_Manager.Instance.StartMission(checkpointMissionId); isTriggered = false; });

				GetComponent<AudioSource>().Play();

				// Blocks repeat entries until the window is hidden on exit or the mission starts.
				isTriggered = true;

			}
			else if (obj.gameObject.tag == "Vehicle" && obj.gameObject.transform.root.gameObject.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player) // we check first if it is a Vehicle and, if so, is the Player's one (not AI).
			{
				CheckPoints_Missions_Manager.Instance.ShowStartMissionUI(checkpointMissionId);
				CheckPoints_Missions_Manager.Instance.startMissionButton.onClick.RemoveAllListeners();
				CheckPoints_Missions_Manager.Instance.startMissionButton.onClick.AddListener(() => { CheckPoints_Missions_Manager.Instance.StartMission(checkpointMissionId); isTriggered = false; });

				GetComponent<AudioSource>().Play();

				isTriggered = true;
			}

		}

	}

	void OnTriggerExit(Collider obj)
	{
		if (isTriggered == true)
		{
			if (obj.gameObject.tag == "Player")
			{
				StartCoroutine(HideWindowAfterOneSec());					// We delay the hiding of the UI for one second, so the player doesn't accidentally click on the END button when hiding it

			}
			else if (obj.gameObject.tag == "Vehicle" && obj.gameObject.transform.root.gameObject.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player) // we check first if it is a Vehicle and, if so, is the Player's one (not AI).
			{
				StartCoroutine(HideWindowAfterOneSec());					// We delay the hiding of the UI for one second, so the player doesn't accidentally click on the END button when hiding it

			}

		}
		
	}


	/// <summary>
	/// Waits in scaled time, so it stalls while the game is paused.
	/// </summary>
	IEnumerator HideWindowAfterOneSec()
	{
		yield return new WaitForSeconds(1f);
		CheckPoints_Missions_Manager.Instance.HideStartMissionUI();
		isTriggered = false;

	}

}
