using UnityEngine;

/// <summary>
/// Holds the panels shown when a rewarded video can't be played: no internet, or no video ready.
/// </summary>
public class AdManager : MonoBehaviour {

	public static AdManager Instance { get; set; }

	public GameObject noInternetPanel;
	public GameObject noVideosAvailablePanel;

	void Awake () {
		Instance = this;
	}
}
