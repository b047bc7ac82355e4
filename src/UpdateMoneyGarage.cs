using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved money; whoever changes the money calls UpdateMoneyText.
/// </summary>
public class UpdateMoneyGarage : MonoBehaviour {

	public static UpdateMoneyGarage Instance { get; set; }

	public Text moneyText;

	void Awake () {
		Instance = this;
	}

	void Start () {
		UpdateMoneyText ();
	}

	public void UpdateMoneyText () {
		moneyText.text = "$ " + SaveManager.Instance.state.money;
	}
}
