using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds per-vehicle showroom data and UI references; the arrays are meant to match index for
/// index, one entry per vehicle.
/// </summary>
public class CarVendorManager: MonoBehaviour
{
	public static CarVendorManager Instance { get; set; }			// For other scripts to connect withh this one

	[Header("Dinamic Cars in Showroom")]
	public GameObject[] showroomDinamicCars;							// Array of gameObjects that contains ALL the Showroom DINAMIC vehicles models (Player Tuned Cars).
	[Header("STATIC Cars in Showroom")] 
	public GameObject[] showroomStaticCars;									// Array of gameObjects that contains ALL the STATIC vehicles models(Default Models & Textures)

	[Header("UI")]
	public Button buyButton; 												// BUY button is IN THE UI puppet master (the CHOOSE ITEM button is the one on the vehicle trigger, inside "CarVendor_1" )
	public GameObject notEnoughtMoneyUI;									// UI Panel that display the "Not enought money" message (option: buy the item)
	public Text[] carPriceInsideCanvasText;									// Text visual references for the "Display Item Price" inside the Panel on top of the model(bike or car)
	public GameObject[] vendorCanvas;            //the canvases with price and money
	[Header("Prices for Vehicles")]
	public int[] carCostMoney;												// Set Item Price for vehicles in the array.								

		void Awake()
	{		
		// The last instance to wake becomes the shared one, so only one should exist in a scene.
		Instance = this;
	}

	void Start ()
	{	
	}
		
	void Update()
	{
	}
}
