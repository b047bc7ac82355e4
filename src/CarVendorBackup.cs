using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one showroom car: the plain model until it is bought, the tuned model afterwards, and the
/// buy or not-enough-money panel while the player stands in its trigger.
/// </summary>
public class CarVendorBackup : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key for this car's purchase status; a stored value of 3 means bought, any other
	/// value (including the default 0 for a missing key) means not bought.
	/// </summary>
	public string showroomCarNumber;
	public GameObject showroomCar_Static;			// Static player car in Showroom (default model and materials)
	public GameObject showroomCar_Dinamic;			// Dinamic player car in Showroom (tuned car)
	public Money_System Money_System_Script;

	//------------------------------------------------------
	// OPTION: BUY ITEM
	public GameObject buyButtonUI;
	public GameObject notEnoughtMoneyUI;					// UI Panel that display the "Not enought money" message (option: buy the item)
	public GameObject vendorSphereTrigger;       //for disabling the sphere trigger when entering the showroom
	public int vehiclePrice;												// Prive for a single item
	public Text priceText;
	public GameObject priceCanvas;
	//------------------------------------------------------

		void Awake ()
	{
		// The tuned model starts hidden so only the plain model shows until a bought car's trigger
		// is entered.
		showroomCar_Dinamic.SetActive(false);
	}

	void Start ()
	{
		buyButtonUI.SetActive(false);
		notEnoughtMoneyUI.SetActive(false);

		// Needs a GameObject named "Canvas" carrying Money_System in the scene; without it this
		// lookup leaves the reference null and the money checks throw.
		Money_System_Script = GameObject.Find("Canvas").GetComponent<Money_System>();

		// A bought car shows no price panel at all.
		if (PlayerPrefs.GetInt(showroomCarNumber) == 3)
		{
			priceCanvas.SetActive(false);
		}
		else
		{
			// Example: a price of 25000 shows as "$ 25000", with no thousands separators.
			priceText.text = "$"+" "+vehiclePrice;
		}
	}


	void OnTriggerEnter (Collider obj)
	{
		if (obj.gameObject.tag == "Player")
		{
			if (PlayerPrefs.GetInt(showroomCarNumber) == 3)		// If player has bought this model.
			{
				// enables only the dinamic (tuned) car model
				showroomCar_Static.SetActive(false);			// Default car model
				showroomCar_Dinamic.SetActive(true);			// Tuned car model
			}
			else
			{
				// The two branches are exclusive, so exactly one of the buy button or the
				// not-enough-money panel shows.
				if (Money_System_Script.totalMoney >= vehiclePrice)
				{
					buyButtonUI.SetActive(true); 	// Enables the BUY ITEM button.
				}
				else if (Money_System_Script.totalMoney < vehiclePrice)
				{
					notEnoughtMoneyUI.SetActive(true);	// Enables the NOT ENOUGHT MONEY panel.
				}
			}   
		}
	}

	/// <summary>
	/// Leaving the trigger always goes back to the plain model, even for a bought car, and hides
	/// both panels.
	/// </summary>
	void OnTriggerExit (Collider obj)
	{
		if (obj.gameObject.tag == "Player")
		{
			showroomCar_Static.SetActive(true);
			showroomCar_Dinamic.SetActive(false);
			buyButtonUI.SetActive(false);
			notEnoughtMoneyUI.SetActive(false);
			
		}
	}
		
	//Method used to buy the enabled item (the one inside the Trigger) when the BUY ITEM button is Pressed
	//it's referenced from the Garage Vendor UI Panel: CarUI_Container >> BuyButton OnClick Event
	public void BuyItem()
	{

		// Money is checked again here because it may have changed since the trigger was entered.
		if (Money_System_Script.totalMoney >= vehiclePrice)
		{
			
			// SetMoney takes a delta, so the price is passed negated.
			Money_System_Script.SetMoney(-vehiclePrice);	// subtracts the Item Price from the "totalMoney" value
			// Writing 3 is what every later read of this key treats as bought.
			PlayerPrefs.SetInt(showroomCarNumber, 3);	// BuyStatus = 3 ------- THIS IS THE "KEY" FOR ENABLING PERMANENTLY THE 3D MODEL CHANGE
			buyButtonUI.SetActive(false);
			priceCanvas.SetActive(false);	// a bought car shows no price, as in Start
			showroomCar_Static.SetActive(false);
			showroomCar_Dinamic.SetActive(true);
		}
	}
}
