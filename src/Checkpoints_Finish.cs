using UnityEngine;



/// <summary>
/// The finish trigger for a checkpoint mission; the first time the player's car enters, it opens
/// the completed window for checkpointMissionId.
/// </summary>
public class Checkpoints_Finish : MonoBehaviour {

	[Header("Checkpoint Mission ID")]
	public int checkpointMissionId ;			// We need to input the number here on the inspector for each different mission ID: 

	bool isTriggered;							// Wp we can just enable, with just ONE checkpoint starter script (like now), THREE checkpoints finishes

	void Start()
	{
		isTriggered = false;
		CheckPoints_Missions_Manager.Instance.HideFinishMissionUI();

	}

	void OnTriggerEnter(Collider obj)
	{
		if (isTriggered == false)
		{
			if (obj.gameObject.tag == "Player")
			{
				CheckPoints_Missions_Manager.Instance.ShowFinishMissionUI(checkpointMissionId);
				GetComponent<AudioSource>().Play();

				isTriggered = true;

			}
			else if (obj.gameObject.tag == "Vehicle" && obj.gameObject.transform.root.gameObject.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player) // we check first if it is a Vehicle and, if so, is the Player's one (not AI).
			{
				CheckPoints_Missions_Manager.Instance.ShowFinishMissionUI(checkpointMissionId);
				GetComponent<AudioSource>().Play();

				isTriggered = true;
			}

		}

	}

	/// <summary>
	/// Re-arms the trigger each time the checkpoint set is enabled, so a replayed mission can
	/// finish again.
	/// </summary>
	void OnEnable()
	{
		isTriggered = false;
	}


}
