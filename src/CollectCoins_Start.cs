/*
 * Acts as a trigger zone that offers one collect-coins mission. When the player, or a vehicle
 * whose root AIVehicle reports Player status, enters, it opens the manager's start UI for
 * missionID, rebinds the shared start button to this mission and plays a sound. isTriggered blocks
 * repeat offers until the mission starts or the player leaves, which hides the UI a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollectCoins_Start : MonoBehaviour {

	[HeaderAttribute("Mission ID")]
	public int missionID;

	bool isTriggered;

	// Use this for initialization
	void Start () {
		isTriggered = false;
		// Uses the manager's Instance, which the manager assigns in its Awake, so the start panel
		// begins hidden.
		CollectCoins_Missions_Manager.Instance.HideStartMissionUI ();
	}

	void OnTriggerEnter(Collider obj){
		if (!isTriggered) {
			if (obj.gameObject.tag == "Player") {

				CollectCoins_Missions_Manager.Instance.ShowStartMissionUI (missionID);

				//Start Mission button
				CollectCoins_Missions_Manager.Instance.startMissionButton.onClick.RemoveAllListeners ();
				// The start button is shared by every starter, so old listeners are cleared first;
				// otherwise one click would also start each mission offered earlier.
				CollectCoins_Missions_Manager.Instance.startMissionButton.onClick.AddListener (() => {
					//Start mission
					CollectCoins_Missions_Manager.Instance.StartMission (missionID);
					isTriggered = false;
				});

				GetComponent <AudioSource> ().Play ();

				//restrict multiple triggering
				isTriggered = true;

			} else if (obj.gameObject.tag == "Vehicle") {
				// The collider may sit on a child object, so AIVehicle is looked up on the root.
				GameObject vehicle = obj.gameObject.transform.root.gameObject;
				if (vehicle.GetComponent<AIVehicle> ().vehicleStatus == VehicleStatus.Player) {//if player is controller

					CollectCoins_Missions_Manager.Instance.ShowStartMissionUI (missionID);

					//Start Mission button
					CollectCoins_Missions_Manager.Instance.startMissionButton.onClick.RemoveAllListeners ();
					CollectCoins_Missions_Manager.Instance.startMissionButton.onClick.AddListener (() => {
						//Start mission
						CollectCoins_Missions_Manager.Instance.StartMission (missionID);
						isTriggered = false;
					});

					GetComponent <AudioSource> ().Play ();

					//restrict multiple triggering
					isTriggered = true;
				}
			}
		}
	}

	void OnTriggerExit(Collider obj){
		if (isTriggered) {
			if (obj.gameObject.tag == "Player") {
				StartCoroutine(HideWindowAfterOneSec());
			} else if (obj.gameObject.tag == "Vehicle") {
				GameObject vehicle = obj.gameObject.transform.root.gameObject;
				if (vehicle.GetComponent<AIVehicle> ().vehicleStatus == VehicleStatus.Player) {//if player is controller
					StartCoroutine(HideWindowAfterOneSec());
				}
			}
		}
	}

	/// <summary>
	/// Waits one second, in scaled time.
	/// </summary>
	IEnumerator HideWindowAfterOneSec(){
		yield return new WaitForSeconds (1);
		CollectCoins_Missions_Manager.Instance.HideStartMissionUI ();
		isTriggered = false;
	}
}
