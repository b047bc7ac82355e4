// The host's part for the game scene: builds it as Unity's scene file and inspector would (each root
// made inactive, its components added and wired, then all activated in order, so every Awake sees
// its fields), and runs the typed commands on it. Building a scene again is a relaunch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TurnTheGameOn.ArrowWaypointer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GameScene
{
	/// <summary>
	/// The most recently built scene; building a new one destroys this one's root objects first,
	/// which removes their whole subtrees from the engine's object list so their scripts get no
	/// more frames.
	/// </summary>
	static GameScene current;

	/// <summary>
	/// Every object made through Make, by name; a repeated name points to the last object made, and
	/// Do looks objects up here by the second word of a command.
	/// </summary>
	public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Parentless objects in creation order: they stay inactive until the end of the constructor,
	/// are then activated in this order, and are what show prints when no name is given.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject> ();
	/// <summary>
	/// The colliders that enter and exit pass to a trigger: on foot, the player's car body, or the
	/// AI car body.
	/// </summary>
	readonly Collider player, playerCar, aiCar;

	public GameScene ()
	{
		if (current != null) {
			current.roots.ForEach (Object.Destroy);
		}
		current = this;
		// Resets global state that a previous scene may have left paused, since these statics
		// outlive any one scene.
		Time.timeScale = 1f;
		AudioListener.pause = false;
		SceneManager.scenesInBuild = new List<string> { "Garage", "City" };

		// Made as the first root, so in the activation loop its Awake loads the saved state before
		// any later root's Awake reads it.
		Make ("SaveManager").AddComponent<SaveManager> ();

		GameObject canvas = AddCanvas ("Canvas", null);
		canvas.AddComponent<Money_System> ();
		canvas.AddComponent<UpdateMoneyGarage> ().moneyText = AddLabel ("Money", canvas);
		// Both panels start hidden and are shared by AdManager and GiftButton.
		GameObject noInternet = Make ("NoInternet", canvas, false);
		GameObject noVideos = Make ("NoVideos", canvas, false);
		AdManager ads = Make ("AdManager").AddComponent<AdManager> ();
		ads.noInternetPanel = noInternet;
		ads.noVideosAvailablePanel = noVideos;

		// The "Player" tag is what Waypoint.OnTriggerEnter checks before it counts a waypoint as
		// reached.
		player = Make ("Player").AddComponent<Collider> ();
		player.gameObject.tag = "Player";
		playerCar = Car ("PlayerCar", VehicleStatus.Player);
		aiCar = Car ("AICar", VehicleStatus.AI);

		// The HUD both mission types share
		GameObject hud = AddCanvas ("HUD", null);
		GameObject countdown = Make ("Countdown", hud, false);
		Text countdownText = AddLabel ("CountdownText", countdown);
		countdownText.gameObject.AddComponent<AudioSource> ();
		GameObject timerCanvas = AddCanvas ("TimerCanvas", hud);
		Text timerText = AddLabel ("Timer", timerCanvas);
		timerText.gameObject.AddComponent<AudioSource> ();
		hud.AddComponent<CountdownTimer> ().timerText = timerText;
		GameObject counterCanvas = AddCanvas ("CounterCanvas", hud);
		MissionCountCollectables counter = hud.AddComponent<MissionCountCollectables> ();
		counter.checkpointsGUIText = AddLabel ("Counter", counterCanvas);
		counter.icon = Make ("CoinIcon", counterCanvas, false).AddComponent<Image> ();
		// The quit button starts hidden; both mission managers get it below.
		Button quit = AddButton ("QuitMission", hud, null, false);
		GameObject arrow = Make ("Arrow", hud, false);

		// Index 0 holds the checkpoint starters and index 1 the coin starters; both managers
		// receive both groups.
		GameObject[] starters = { Make ("CP_Starters"), Make ("Coin_Starters") };
		foreach (string prefix in new[] { "CP", "Coin" }) {
			bool checkpoints = prefix == "CP";
			GameObject root = Make (prefix + "_Manager");
			GameObject missionsRoot = Make (prefix + "_Missions");
			// Both managers name their inspector fields alike, so one wiring serves both.
			dynamic manager = checkpoints ? root.AddComponent<CheckPoints_Missions_Manager> () : root.AddComponent<CollectCoins_Missions_Manager> ();
			GameObject[] starts = new GameObject[2], missions = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				starts[i] = Make (prefix + "_Starter" + (i + 1), starters[checkpoints ? 0 : 1]);
				starts[i].AddComponent<AudioSource> ();
				missions[i] = Make (prefix + "_Mission" + (i + 1), missionsRoot, false);
				WaypointController controller = missions[i].AddComponent<WaypointController> ();
				// Checkpoint missions get 3 waypoints and coin missions 4, named like CP1_WP1 to
				// CP1_WP3 or Coin2_WP1 to Coin2_WP4.
				controller.waypoints = new Waypoint[checkpoints ? 3 : 4];
				for (int w = 0; w < controller.waypoints.Length; w++) {
					controller.waypoints[w] = Make (prefix + (i + 1) + "_WP" + (w + 1), missions[i]).AddComponent<Waypoint> ();
					controller.waypoints[w].controller = controller;
					// Every waypoint of every mission reports to the one shared counter on the
					// HUD.
					controller.waypoints[w].onReached.AddListener (counter.UpdateCheckpointsText);
				}
				// The finish is a child of its mission, so it is hidden while that mission object
				// is inactive.
				GameObject finish = Make (prefix + (i + 1) + "_Finish", missions[i]);
				finish.AddComponent<AudioSource> ();
				if (checkpoints) {
					// The id i (0 or 1) matches the index of this mission in starts, missions and
					// the reward and time arrays.
					starts[i].AddComponent<Checkpoints_Start> ().checkpointMissionId = i;
					finish.AddComponent<Checkpoints_Finish> ().checkpointMissionId = i;
				} else {
					starts[i].AddComponent<CollectCoins_Start> ().missionID = i;
					finish.AddComponent<CollectCoins_Finish> ().missionID = i;
				}
			}
			GameObject missionCanvas = AddCanvas (prefix + "_Canvas", root);
			if (checkpoints) {
				manager.checkpointsMissionsStart = starts;
				manager.checkpointsMissions = missions;
				manager.checkpointsCanvas = missionCanvas;
			} else {
				manager.collectCoinsMissionsStart = starts;
				manager.collectCoinsMissions = missions;
				manager.missionsCanvas = missionCanvas;
			}
			// Receives the mission objects, not the WaypointController components on them.
			manager.waypointController = missions;
			// Mission i pays missionReward[i] with timeToCompleteMission[i] seconds: mission 1
			// pays 1000 in 60 seconds, mission 2 pays 2500 in 90.
			manager.missionReward = new[] { 1000, 2500 };
			manager.timeToCompleteMission = new[] { 60f, 90f };
			manager.allCheckpointsStarters = starters[0];
			manager.allCoinMissionsStarters = starters[1];
			manager.countWaypointsCanvas = counterCanvas;
			manager.countImage = counter.icon;
			manager.timerCanvas = timerCanvas;
			manager.countdownPanel = countdown;
			manager.countdownText = countdownText;
			manager.quitMission = quit;
			manager.waypointArrow = arrow;
			manager.noVideosAvailablePanel = noVideos;

			GameObject start = Make (prefix + "_StartWindow", missionCanvas);
			manager.StartMissionContainer = start;
			manager.missionTitleText = AddLabel (prefix + "_Title", start);
			manager.moneyRewardText = AddLabel (prefix + "_Reward", start);
			manager.missionDescriptionText = AddLabel (prefix + "_Description", start);
			manager.startMissionButton = AddButton (prefix + "_Start", start);

			GameObject finished = Make (prefix + "_FinishWindow", missionCanvas);
			manager.FinishMissionContainer = finished;
			manager.missionTitleTextFinish = AddLabel (prefix + "_FinishTitle", finished);
			Button claim = AddButton (prefix + "_Claim", finished);
			manager.claimRewardButton = claim;
			// The amount labels are children of their buttons, so they show and hide with them.
			manager.rewardAmountText = AddLabel (prefix + "_ClaimAmount", claim.gameObject);
			Button claimDouble = AddButton (prefix + "_Claim2X", finished);
			manager.claimDoubleRewardButton = claimDouble;
			manager.doubleRewardAmountText = AddLabel (prefix + "_Claim2XAmount", claimDouble.gameObject);

			GameObject failed = Make (prefix + "_FailWindow", missionCanvas);
			manager.FailMissionContainer = failed;
			manager.missionFailTitleText = AddLabel (prefix + "_FailTitle", failed);
			manager.failedMoreTimeButton = AddButton (prefix + "_MoreTime", failed);
			manager.failedRestartButton = AddButton (prefix + "_Restart", failed);
			manager.failedQuitButton = AddButton (prefix + "_Quit", failed);
		}

		// The showroom: one dear car and one cheap car
		CarVendorManager vendors = Make ("Showroom").AddComponent<CarVendorManager> ();
		// One car costs 25000 and the other 2000, so a purchase can succeed or fail depending on
		// the saved money.
		CarVendorBackup[] cars = { ShowroomCar ("Car1", 25000, vendors.gameObject, canvas), ShowroomCar ("Car2", 2000, vendors.gameObject, canvas) };
		// Every vendor array follows the order of cars, so index 0 is always Car1.
		vendors.showroomDinamicCars = cars.Select (car => car.showroomCar_Dinamic).ToArray ();
		vendors.showroomStaticCars = cars.Select (car => car.showroomCar_Static).ToArray ();
		vendors.carPriceInsideCanvasText = cars.Select (car => car.priceText).ToArray ();
		vendors.vendorCanvas = cars.Select (car => car.priceCanvas).ToArray ();
		vendors.carCostMoney = cars.Select (car => car.vehiclePrice).ToArray ();
		// Only the first car's buy button and no-money object are given to the vendor manager.
		vendors.buyButton = cars[0].buyButtonUI.GetComponent<Button> ();
		vendors.notEnoughtMoneyUI = cars[0].notEnoughtMoneyUI;

		// Social gifts
		GiftButton gifts = Make ("Gifts", canvas).AddComponent<GiftButton> ();
		gifts.noInternetPanel = noInternet;
		gifts.GiftPanel = Make ("GiftPanel", canvas, false);
		AddButton ("Gift", canvas, gifts.ShowGiftPanel);
		gifts.youtubeButton = AddButton ("Youtube", gifts.GiftPanel, gifts.YoutubeButtonClickedWait).gameObject;
		gifts.youtubeButtonPressed = Make ("YoutubePressed", gifts.GiftPanel);
		gifts.textSmallYT = AddLabel ("YoutubeText", gifts.GiftPanel);
		gifts.instagramButton = AddButton ("Instagram", gifts.GiftPanel, gifts.InstagramButtonClickedWait).gameObject;
		gifts.instagramButtonPressed = Make ("InstagramPressed", gifts.GiftPanel);
		gifts.textSmallINST = AddLabel ("InstagramText", gifts.GiftPanel);
		gifts.facebookButton = AddButton ("Facebook", gifts.GiftPanel, gifts.FacebookButtonClickedWait).gameObject;
		gifts.facebookButtonPressed = Make ("FacebookPressed", gifts.GiftPanel);
		gifts.textSmallFB = AddLabel ("FacebookText", gifts.GiftPanel);
		gifts.twitterButton = AddButton ("Twitter", gifts.GiftPanel, gifts.TwitterButtonClickedWait).gameObject;
		gifts.twitterButtonPressed = Make ("TwitterPressed", gifts.GiftPanel);
		gifts.textSmallTW = AddLabel ("TwitterText", gifts.GiftPanel);

		// Level loading
		LoadRestartLevelAsync loader = Make ("Loader", canvas).AddComponent<LoadRestartLevelAsync> ();
		loader.loading = Make ("Loading", canvas, false);
		loader.loadingBar = Make ("LoadingBar", loader.loading).AddComponent<Slider> ();
		// Play loads "City", one of the two scene names set at the start.
		AddButton ("Play", canvas, () => loader.LoadLevelsAsync ("City"));
		AddButton ("RestartLevel", canvas, loader.RestartLevel);

		Button delete = AddButton ("DeletePrefs", canvas);
		// The listener is the DeletePlayerPrefs component added to the button's own object.
		delete.onClick.AddListener (delete.gameObject.AddComponent<DeletePlayerPrefs> ().DeleteAllPlayerPrefs);

		Camera camera = Make ("Camera").AddComponent<Camera> ();
		// Placed at (0, 2, -10) and turned toward the origin, so show prints it facing roughly +z
		// and a little down.
		camera.transform.position = new Vector3 (0f, 2f, -10f);
		camera.transform.LookAt (new Vector3 (0f, 0f, 0f), Vector3.up);
		GameObject label = Make ("Label");
		label.AddComponent<Text> ().text = "Missions";
		label.AddComponent<LookAtCameraText> ().myCamera = camera;

		// Activating each root wakes the scripts in its subtree (Awake the first time, then
		// OnEnable), root by root in creation order, after all fields are wired.
		foreach (GameObject root in roots) {
			root.SetActive (true);
		}
		// Engine.Run rounds 0.02 / 0.02 to one frame, which calls Start on every running script.
		Engine.Run (Engine.frameTime);		// the first frame, where every Start runs
	}

	/// <summary>
	/// Roots always start inactive and ignore active; only children take it.
	/// </summary>
	GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject obj = new GameObject (name);
		if (parent == null) {
			// Deactivated before any component is added, so AddComponent wakes nothing early.
			obj.SetActive (false);
			roots.Add (obj);
		} else {
			obj.transform.SetParent (parent.transform);
			obj.SetActive (active);
		}
		// Registered even when hidden, so Active can report it as not active rather than missing.
		objects[name] = obj;
		return obj;
	}

	GameObject AddCanvas (string name, GameObject parent)
	{
		GameObject obj = Make (name, parent);
		obj.AddComponent<Canvas> ();
		return obj;
	}

	Text AddLabel (string name, GameObject parent)
	{
		return Make (name, parent).AddComponent<Text> ();
	}

	Button AddButton (string name, GameObject parent, UnityAction onClick = null, bool active = true)
	{
		Button button = Make (name, parent, active).AddComponent<Button> ();
		if (onClick != null) {
			button.onClick.AddListener (onClick);
		}
		return button;
	}

	// A vehicle's collider sits on a child tagged "Vehicle"; its root carries the AIVehicle.
	Collider Car (string name, VehicleStatus status)
	{
		// The root carries the AIVehicle that tells who drives; the collider handed to triggers is
		// the child tagged "Vehicle".
		GameObject car = Make (name);
		car.AddComponent<AIVehicle> ().vehicleStatus = status;
		GameObject body = Make (name + "Body", car);
		body.tag = "Vehicle";
		return body.AddComponent<Collider> ();
	}

	CarVendorBackup ShowroomCar (string name, int price, GameObject showroom, GameObject canvas)
	{
		CarVendorBackup car = Make (name, showroom).AddComponent<CarVendorBackup> ();
		car.showroomCarNumber = name;
		car.vehiclePrice = price;
		car.showroomCar_Static = Make (name + "_Static", car.gameObject);
		car.showroomCar_Dinamic = Make (name + "_Tuned", car.gameObject);
		car.priceCanvas = AddCanvas (name + "_PriceCanvas", car.gameObject);
		car.priceText = AddLabel (name + "_Price", car.priceCanvas);
		// The buy button goes on the main canvas, not under the car, and its click calls that
		// car's BuyItem.
		car.buyButtonUI = AddButton (name + "_Buy", canvas, car.BuyItem).gameObject;
		car.notEnoughtMoneyUI = Make (name + "_NoMoney", canvas);
		return car;
	}

	// Runs one typed command; a mistake prints one line saying so.
	public void Do (string line)
	{
		// Runs of spaces collapse, and a blank line gives no words.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.ElementAtOrDefault (1);
		switch (words.FirstOrDefault ()) {
		// A blank line: FirstOrDefault returns null and nothing happens.
		case null:
			break;
		case "enter":
		case "exit":
			// No third word means on foot; "car" and "ai" pick the cars; any other word gives
			// null. For example, "enter CP_Starter1 car" sends the player car body's collider.
			Collider who = words.Length < 3 ? player : words[2] == "car" ? playerCar : words[2] == "ai" ? aiCar : null;
			// The trigger is looked up only once who is known, so a bad third word prints only the
			// usage line.
			GameObject trigger = who == null ? null : Active (name);
			if (who == null) {
				Console.WriteLine ("who enters: nobody named (on foot), car or ai");
			} else if (trigger) {
				// Reaches every script on the trigger object that declares the method, private
				// ones included.
				trigger.SendMessage (words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", who);
			}
			break;
		case "click":
			Click (name);
			break;
		case "wait":
			float seconds;
			// Invariant culture makes "2.5" parse everywhere; "wait 2.5" runs round(2.5 / 0.02) =
			// 125 frames, and a negative value is refused.
			if (float.TryParse (name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f) {
				Engine.Run (seconds);
			} else {
				Console.WriteLine ("wait takes seconds, such as: wait 2.5");
			}
			break;
		case "net":
			if (name == "on" || name == "off") {
				Application.internetReachability = name == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			} else {
				Console.WriteLine ("net takes on or off");
			}
			break;
		case "video":
			if (name == "ready" || name == "skip" || name == "none") {
				// ready: a video is ready and watched to the end; skip: ready but not finished;
				// none: not ready, and videoWatched is also false.
				Advertisements.Instance.videoReady = name != "none";
				Advertisements.Instance.videoWatched = name == "ready";
			} else {
				Console.WriteLine ("video takes ready, skip or none");
			}
			break;
		case "turn":
			// An unparsable word becomes NaN, so one bad number fails the check below just as a
			// wrong count does.
			float[] to = words.Skip (2).Select (word => float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray ();
			GameObject turned = Active (name);
			if (to.Length != 3 || to.Any (float.IsNaN)) {
				Console.WriteLine ("turn takes a name and a direction, such as: turn Camera 1 0 0");
			} else if (turned) {
				// Looks from the object's position toward position + direction, so "turn Camera 1
				// 0 0" faces +x.
				turned.transform.LookAt (turned.transform.position + new Vector3 (to[0], to[1], to[2]), Vector3.up);
			}
			break;
		case "show":
			GameObject shown = name == null ? null : Active (name);
			// Active has already printed why the named object cannot be shown.
			if (name != null && !shown) {
				break;
			}
			foreach (GameObject obj in shown ? new List<GameObject> { shown } : roots) {
				Print (obj, 0);
			}
			// The status line follows the tree whether one object or all roots were printed.
			Console.WriteLine ("money: " + SaveManager.Instance.state.money + ", timeScale: " + Time.timeScale + ", scene: " + SceneManager.GetActiveScene ().name);
			break;
		default:
			// words[0] is never null here, since a blank line was handled by case null.
			Console.WriteLine ("unknown command " + words[0] + "; try enter, exit, click, wait, net, video, turn or show");
			break;
		}
	}

	// Presses the button, while it is shown: active, with no disabled Canvas above it.
	void Click (string name)
	{
		GameObject obj = Active (name);
		if (!obj) {
			return;
		}
		// Starts at the object itself and climbs to its root, so a disabled Canvas on the button
		// or on any ancestor blocks the click.
		for (Transform above = obj.transform; above != null; above = above.parent) {
			if (above.GetComponent<Canvas> () && !above.GetComponent<Canvas> ().enabled) {
				Console.WriteLine (name + " is not shown: " + above.gameObject.name + " is off");
				return;
			}
		}
		if (obj.GetComponent<Button> ()) {
			obj.GetComponent<Button> ().onClick.Invoke ();
		} else {
			Console.WriteLine (name + " is not a button");
		}
	}

	GameObject Active (string name)
	{
		GameObject obj;
		// A null name covers a command given without its second word.
		if (name == null || !objects.TryGetValue (name, out obj)) {
			Console.WriteLine ("no object named " + name + " in the scene");
		} else if (!obj.activeInHierarchy) {
			Console.WriteLine (name + " is not active");
		} else {
			return obj;
		}
		return null;
	}

	// Prints the active objects as an indented tree, with what each shows.
	void Print (GameObject obj, int depth)
	{
		// Parents are checked before their children, so testing activeSelf is enough to skip every
		// inactive subtree.
		if (!obj.activeSelf) {
			return;
		}
		string line = new string (' ', depth * 2) + obj.name;
		Text text = obj.GetComponent<Text> ();
		if (text) {
			// Colour equality compares all four components exactly, so only the exact yellow or
			// green values get a tag.
			line += ": \"" + text.text + "\"" + (text.color == Color.yellow ? " (yellow)" : text.color == Color.green ? " (green)" : "");
		}
		if (obj.GetComponent<Canvas> ()) {
			line += obj.GetComponent<Canvas> ().enabled ? " [canvas on]" : " [canvas off]";
		}
		if (obj.GetComponent<Slider> ()) {
			line += " [" + obj.GetComponent<Slider> ().value.ToString ("0.00", CultureInfo.InvariantCulture) + "]";
		}
		if (obj.GetComponent<Camera> () || obj.GetComponent<LookAtCameraText> ()) {
			// The facing is the object's rotation applied to forward (0, 0, 1).
			line += " facing " + obj.transform.rotation * Vector3.forward;
		}
		Console.WriteLine (line);
		// Each level is indented two more spaces than its parent.
		for (int i = 0; i < obj.transform.childCount; i++) {
			Print (obj.transform.GetChild (i).gameObject, depth + 1);
		}
	}
}
