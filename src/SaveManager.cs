using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the player's progress in one SaveState, stored in PlayerPrefs as XML so it survives a
/// relaunch. A value of 3 means done.
/// </summary>
public class SaveManager : MonoBehaviour {

	public static SaveManager Instance { get; set; }

	public SaveState state;

	// Loads the saved state here, so other scripts can read it in their own Awake
	void Awake () {
		Instance = this;

		if (PlayerPrefs.HasKey ("save")) {
			state = (SaveState)new XmlSerializer (typeof (SaveState)).Deserialize (new StringReader (PlayerPrefs.GetString ("save")));
		} else {
			state = new SaveState ();
		}
	}

	//Write the whole state to PlayerPrefs
	public void Save () {
		StringWriter writer = new StringWriter ();
		new XmlSerializer (typeof (SaveState)).Serialize (writer, state);
		PlayerPrefs.SetString ("save", writer.ToString ());
	}

	public bool IsCheckpointMissionCompleted (int index) {
		return state.checkpointsMission [index] == 3;
	}

	public bool IsCollectCoinsMissionCompleted (int index) {
		return state.collectCoinsMission [index] == 3;
	}

	//Pay the reward, mark the mission done, save and show the new money
	public void CheckpointMissionCompleted (int reward, int missionID) {
		MissionCompleted (state.checkpointsMission, reward, missionID);
	}

	public void CollectCoinsMissionCompleted (int reward, int missionID) {
		MissionCompleted (state.collectCoinsMission, reward, missionID);
	}

	void MissionCompleted (int[] missions, int reward, int missionID) {
		state.money += reward;
		missions [missionID] = 3;
		Save ();
		UpdateMoneyGarage.Instance.UpdateMoneyText ();
	}

	//Social gifts: the money is already added by GiftButton, here the gift is marked claimed and saved
	public void OnClickYoutubeButtonPressed () {
		state.youtubeButtonPressed = 3;
		Save ();
	}

	public void OnClickInstagramButtonPressed () {
		state.instagramButtonPressed = 3;
		Save ();
	}

	public void OnClickFacebookButtonPressed () {
		state.facebookButtonPressed = 3;
		Save ();
	}

	public void OnClickTwitterButtonPressed () {
		state.twitterButtonPressed = 3;
		Save ();
	}
}
