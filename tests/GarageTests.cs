/*
 * Each test starts from GameTest's fresh launch, drives the scene with command strings through Do,
 * and reads texts, visibility, PlayerPrefs and SaveManager's state. Relaunch builds a new scene
 * while PlayerPrefs and SaveManager stay as they were, so asserting after it checks what the game
 * reloads from saved data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Saved progress, the showroom, money, gifts, level loading, the camera-facing label and clearing
/// saved data.
/// </summary>
public class GarageTests : GameTest
{
	[Fact]
	public void ProgressSavedThroughSaveManagerSurvivesARelaunch ()
	{
		SaveManager.Instance.CheckpointMissionCompleted (1000, 1);
		SaveManager.Instance.CollectCoinsMissionCompleted (500, 0);
		SaveManager.Instance.OnClickFacebookButtonPressed ();
		// Only the two mission rewards count here (1000 + 500 = 1500), because a social reward is
		// paid two seconds after the press and no time passes before the check.
		Assert.Equal ("$ 1500", Text ("Money"));

		Relaunch ();
		Assert.Equal (1500, Saved.money);
		Assert.True (SaveManager.Instance.IsCheckpointMissionCompleted (1));
		// Completion is kept per mission index, so marking index 1 leaves index 0 open.
		Assert.False (SaveManager.Instance.IsCheckpointMissionCompleted (0));
		Assert.True (SaveManager.Instance.IsCollectCoinsMissionCompleted (0));
		Assert.Equal ("You have already claimed your reward", Text ("FacebookText"));
	}

	[Fact]
	public void BuyingACarTakesItsPriceAndKeepsItTuned ()
	{
		Assert.Equal ("$ 25000", Text ("Car1_Price"));
		// 30000 covers the 25000 price shown on the car, so entering shows the buy button rather
		// than the no-money one.
		Get<Money_System> ("Canvas").SetMoney (30000);
		Do ("enter Car1");
		Assert.True (Shown ("Car1_Buy"));
		Assert.False (Shown ("Car1_NoMoney"));

		Do ("click Car1_Buy");
		// 30000 - 25000 = 5000 left.
		Assert.Equal ("$ 5000", Text ("Money"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Car1"));
		Assert.True (Shown ("Car1_Tuned") && !Shown ("Car1_Static") && !Shown ("Car1_Buy"));
		Do ("exit Car1");
		Assert.True (Shown ("Car1_Static") && !Shown ("Car1_Tuned"));

		Relaunch ();
		// An owned car's price canvas stays hidden from launch on.
		Assert.False (Shown ("Car1_PriceCanvas"));
		Do ("enter Car1");
		Assert.True (Shown ("Car1_Tuned") && !Shown ("Car1_Buy"));
	}

	[Fact]
	public void BuyingWithTooLittleMoneyChangesNothing ()
	{
		Do ("enter Car1");
		Assert.True (Shown ("Car1_NoMoney") && !Shown ("Car1_Buy"));
		Do ("exit Car1");

		Get<Money_System> ("Canvas").SetMoney (30000);
		Do ("enter Car1");
		// Money is lowered after the buy button has appeared, so this checks that the purchase
		// tests the saved money at the click itself: 100 < 25000, so nothing is bought.
		Saved.money = 100;
		Do ("click Car1_Buy");
		Assert.Equal (100, Saved.money);
		Assert.Equal (0, PlayerPrefs.GetInt ("Car1"));
		Assert.True (Shown ("Car1_Static") && !Shown ("Car1_Tuned"));
	}

	[Fact]
	public void SocialRewardComesTwoSecondsLaterOnlyOnce ()
	{
		// At 1.9 seconds the reward is not yet paid; 0.2 more passes the two-second mark.
		Do ("click Gift", "click Youtube", "wait 1.9");
		Assert.Equal (0, Saved.money);
		Do ("wait 0.2");
		Assert.Equal ("$ 5000", Text ("Money"));
		Assert.True (Shown ("YoutubePressed") && !Shown ("Youtube"));
		Assert.Equal ("You have already claimed your reward", Text ("YoutubeText"));

		Relaunch ();
		// Once claimed, pressing again and waiting longer than the delay pays nothing more.
		Do ("click Gift", "click Youtube", "wait 3");
		Assert.Equal (5000, Saved.money);
		Assert.True (Shown ("YoutubePressed"));
	}

	[Fact]
	public void OfflineTheGiftButtonOpensOnlyTheNoInternetPanel ()
	{
		Do ("net off", "click Gift");
		Assert.True (Shown ("NoInternet"));
		Assert.False (Shown ("GiftPanel"));
	}

	[Fact]
	public void LoadingBarFollowsTheLoadAndRestartCountsRestarts ()
	{
		Do ("click Play", "wait 0.02");
		Assert.True (Shown ("Loading"));
		Assert.Equal (0.3f, Get<Slider> ("LoadingBar").value, 3);
		Do ("wait 0.1");
		Assert.Equal (0.9f, Get<Slider> ("LoadingBar").value, 3);
		Assert.Equal ("City", SceneManager.GetActiveScene ().name);

		// Each restart click adds one to the saved count, and the reload keeps the same scene.
		Do ("click RestartLevel", "click RestartLevel", "wait 0.1");
		Assert.Equal (2, PlayerPrefs.GetInt ("NumberOfRestarts"));
		Assert.Equal ("City", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void LabelFacesTheWayTheCameraFaces ()
	{
		Transform camera = scene.objects["Camera"].transform;
		camera.rotation = new Quaternion (0f, 0.7071068f, 0f, 0.7071068f);		// turned 90 degrees to the right
		Do ("wait 0.02");
		// The camera's rotation turns forward (0, 0, 1) into (1, 0, 0), so the label facing the
		// same way must send forward there and keep up at (0, 1, 0).
		Vector3 forward = scene.objects["Label"].transform.rotation * Vector3.forward;
		Vector3 up = scene.objects["Label"].transform.rotation * Vector3.up;
		Assert.Equal (1f, forward.x, 4);
		Assert.Equal (0f, forward.z, 4);
		Assert.Equal (1f, up.y, 4);
	}

	[Fact]
	public void ClearingSavedDataForgetsCarsAndProgress ()
	{
		Get<Money_System> ("Canvas").SetMoney (30000);
		Do ("enter Car1", "click Car1_Buy", "click DeletePrefs");
		Assert.False (PlayerPrefs.HasKey ("Car1"));

		Relaunch ();
		Assert.Equal (0, Saved.money);
		// With the saved data gone the car is unowned again and shows its price.
		Assert.Equal ("$ 25000", Text ("Car1_Price"));
	}
}
