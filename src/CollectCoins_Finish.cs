using UnityEngine;


/// <summary>
/// The finish trigger for a coin mission: the first entry by the player's car opens that mission's
/// completed window.
/// </summary>
public class CollectCoins_Finish : MonoBehaviour {

	[Header("Mission ID")]
	public int missionID;
	bool isTriggered;

	// Use this for initialization
	void Start () {

		isTriggered = false;
		CollectCoins_Missions_Manager.Instance.HideFinishMissionUI();
	
	}
	
	void OnTriggerEnter(Collider obj)
	{
		if (isTriggered == false)
		{
			if (obj.gameObject.tag == "Player")
			{
				CollectCoins_Missions_Manager.Instance.ShowFinishMissionUI(missionID);

				GetComponent<AudioSource>().Play();

				isTriggered = true;

			}
			else if (obj.gameObject.tag == "Vehicle" && obj.gameObject.transform.root.gameObject.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player) // we check first if it is a Vehicle and, if so, is the Player's one (not AI).
			{
				CollectCoins_Missions_Manager.Instance.ShowFinishMissionUI(missionID);

				GetComponent<AudioSource>().Play();

				isTriggered = true;
			}

		}
	}

	/// <summary>
	/// Clears the fired flag whenever the object is re-enabled, so each new run of the mission can
	/// trigger it again.
	/// </summary>
	void OnEnable ()
	{
		isTriggered = false;

	}
	
}
