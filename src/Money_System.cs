using UnityEngine;

/// <summary>
/// The player's money for the garage, on the GameObject named "Canvas": totalMoney is the saved
/// money and SetMoney changes it.
/// </summary>
public class Money_System : MonoBehaviour {

	public int totalMoney { get { return SaveManager.Instance.state.money; } }

	// Adds amount to the money (a negative amount pays), saves, and refreshes the money shown
	public void SetMoney (int amount) {
		SaveManager.Instance.state.money += amount;
		SaveManager.Instance.Save ();
		UpdateMoneyGarage.Instance.UpdateMoneyText ();
	}
}
