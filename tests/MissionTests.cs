/*
 * Runs the same scenarios for checkpoint missions and coin missions by building object names from
 * the prefix "CP" or "Coin", so both managers must name their objects in the same pattern. A
 * mission is reached by entering a starter, clicking start and waiting out the countdown, then
 * driven by entering waypoints and the finish and clicking the finish or fail window's buttons.
 * Results are read from UI texts, visibility, Time.timeScale, the waypoint controller and saved
 * money and mission arrays, with Relaunch checking what the next launch restores.
 */
using TurnTheGameOn.ArrowWaypointer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checkpoint missions ("CP") and coin missions ("Coin"), each through its own manager.
/// </summary>
public class MissionTests : GameTest
{
	/// <summary>
	/// The 2.6-second wait outlasts the countdown: "Go" shows at 2.1 seconds and the countdown is
	/// hidden by 2.6.
	/// </summary>
	void StartMission (string p, int number)
	{
		Do ($"enter {p}_Starter{number}", $"click {p}_Start", "wait 2.6");
	}

	[Theory]
	[InlineData ("CP", "Checkpoints 2", "Complete all the checkpoints!")]
	[InlineData ("Coin", "Mission 2", "Collect all the coins!")]
	public void StartWindowOpensForThePlayerNotTheAICarAndHidesASecondAfterLeaving (string p, string title, string description)
	{
		// The "ai" and "car" suffixes pick which car enters; only the player's opens the window.
		Do ($"enter {p}_Starter2 ai");
		Assert.False (Shown ($"{p}_StartWindow"));

		Do ($"enter {p}_Starter2 car");
		Assert.Equal (title, Text ($"{p}_Title"));
		// Window texts format amounts with a thousands comma, unlike the money display.
		Assert.Equal ("Reward: $ 2,500", Text ($"{p}_Reward"));
		Assert.Equal (description, Text ($"{p}_Description"));

		// The window lingers about a second after leaving: shown at 0.9 seconds, gone by 1.1.
		Do ($"exit {p}_Starter2 car", "wait 0.9");
		Assert.True (Shown ($"{p}_StartWindow"));
		Do ("wait 0.2");
		Assert.False (Shown ($"{p}_StartWindow"));
	}

	[Theory]
	[InlineData ("CP")]
	[InlineData ("Coin")]
	public void StartCountsDownThenRunsTheTimerUntilQuit (string p)
	{
		Do ($"enter {p}_Starter1", $"click {p}_Start");
		Assert.Equal ("3", Text ("CountdownText"));
		// While a mission runs, both kinds of starter are hidden, not only its own.
		Assert.False (Shown ("CP_Starters") || Shown ("Coin_Starters"));
		Do ("wait 2.1");
		Assert.Equal ("Go", Text ("CountdownText"));
		Assert.Equal (Color.green, Get<Text> ("CountdownText").color);

		Do ("wait 0.5");
		Assert.False (Shown ("Countdown"));
		Assert.True (Shown ("Arrow"));
		Assert.Equal ("00:59", Text ("Timer"));
		Assert.Equal ("0 / 3", Text ("Counter"));

		// Quitting after one waypoint must undo it: the controller goes back to waypoint 0 and the
		// entered waypoint becomes active again.
		Do ($"enter {p}1_WP1", "click QuitMission");
		Assert.True (Shown ($"{p}_Starter1") && Shown ("CP_Starters") && Shown ("Coin_Starters"));
		Assert.False (Shown ("Arrow") || Shown ($"{p}_Mission1"));
		Assert.Equal (0, Get<WaypointController> ($"{p}_Mission1").nextWP);
		Assert.True (scene.objects[$"{p}1_WP1"].activeSelf);
	}

	// Checkpoint missions have 3 waypoints and count them all; coin missions have 4 and count 3.
	[Theory]
	[InlineData ("CP")]
	[InlineData ("Coin")]
	public void CounterCountsTheWaypointsReachedInOrder (string p)
	{
		StartMission (p, 1);
		// Entering the second waypoint first does not count; the count goes up only in order.
		Do ($"enter {p}1_WP2");
		Assert.Equal ("0 / 3", Text ("Counter"));
		Do ($"enter {p}1_WP1", $"enter {p}1_WP2");
		Assert.Equal ("2 / 3", Text ("Counter"));
	}

	[Theory]
	[InlineData ("CP", "Checkpoints 1 Completed!")]
	[InlineData ("Coin", "Mission 1 Completed!")]
	public void ClaimPaysAndTheMissionStaysDoneAfterARelaunch (string p, string title)
	{
		StartMission (p, 1);
		Do ($"enter {p}1_Finish car");
		Assert.Equal (title, Text ($"{p}_FinishTitle"));
		// Claim pays the mission's reward of 1000 and the double claim twice that.
		Assert.Equal ("$ 1,000", Text ($"{p}_ClaimAmount"));
		Assert.Equal ("$ 2,000", Text ($"{p}_Claim2XAmount"));
		// The game is paused while the finish window is open; claiming resumes it.
		Assert.Equal (0f, Time.timeScale);

		Do ($"click {p}_Claim");
		Assert.Equal ("$ 1000", Text ("Money"));
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Shown ($"{p}_Starter1"));

		Relaunch ();
		Assert.Equal ("$ 1000", Text ("Money"));
		Assert.False (Shown ($"{p}_Starter1"));
		Assert.True (Shown ($"{p}_Starter2"));
	}

	[Theory]
	[InlineData ("CP")]
	[InlineData ("Coin")]
	public void ClaimDoubleNeedsAVideoWatchedToItsEnd (string p)
	{
		StartMission (p, 1);
		// Each refusal is checked in turn: no video ready shows NoVideos, no network shows
		// NoInternet, and a skipped video pays nothing and leaves the window open.
		Do ($"enter {p}1_Finish", "video none", $"click {p}_Claim2X");
		Assert.True (Shown ("NoVideos"));
		Do ("net off", $"click {p}_Claim2X");
		Assert.True (Shown ("NoInternet"));

		Do ("net on", "video skip", $"click {p}_Claim2X");
		Assert.Equal (0, Saved.money);
		Assert.True (Shown ($"{p}_FinishWindow"));

		Do ("video ready", $"click {p}_Claim2X");
		Assert.Equal ("$ 2000", Text ("Money"));
		Assert.False (scene.objects[$"{p}_Starter1"].activeSelf);
	}

	[Theory]
	[InlineData ("CP")]
	[InlineData ("Coin")]
	public void TwoMissionsInOneSessionEachPayOnce (string p)
	{
		StartMission (p, 1);
		Do ($"enter {p}1_Finish", $"click {p}_Claim");
		StartMission (p, 2);
		Assert.True (Shown ($"{p}_Mission2"));
		Assert.False (Shown ($"{p}_Mission1"));
		Do ($"enter {p}2_Finish", $"click {p}_Claim2X");
		// Mission 1 claimed once pays 1000 and mission 2 claimed double pays 2 x 2500 = 5000.
		Assert.Equal (1000 + 5000, Saved.money);
	}

	[Theory]
	[InlineData ("CP", "Coin")]
	[InlineData ("Coin", "CP")]
	public void TimerTurnsYellowThenFailsTheRunningMission (string p, string other)
	{
		StartMission (p, 1);
		// The timer is still white 49 seconds into the run and has turned yellow, with its sound
		// playing, by 51; by 60 it reads 00:00 and the mission fails.
		Do ($"enter {p}1_WP1", "wait 49");
		Assert.Equal (Color.white, Get<Text> ("Timer").color);
		Assert.False (Get<AudioSource> ("Timer").isPlaying);
		Do ("wait 2");
		Assert.Equal (Color.yellow, Get<Text> ("Timer").color);
		Assert.True (Get<AudioSource> ("Timer").isPlaying);

		Do ("wait 9");
		Assert.Equal ("00:00", Text ("Timer"));
		Assert.Equal ("Mission 1 Failed!", Text ($"{p}_FailTitle"));
		// Only the running mission's manager opens its fail window.
		Assert.False (Shown ($"{other}_FailWindow"));
		Assert.Equal (0f, Time.timeScale);

		Do ("video skip", $"click {p}_MoreTime");
		Assert.True (Shown ($"{p}_FailWindow"));
		// A fully watched video gives the timer back its 00:59 and shows the first waypoint again.
		Do ("video ready", $"click {p}_MoreTime", "wait 0.1");
		Assert.Equal ("00:59", Text ("Timer"));
		Assert.True (Shown ($"{p}1_WP1"));
	}

	[Theory]
	[InlineData ("CP")]
	[InlineData ("Coin")]
	public void FailWindowRestartsOrQuits (string p)
	{
		StartMission (p, 1);
		// After a 61-second wait the mission has failed; Restart resumes time and begins the
		// countdown again, and after 63 more seconds it fails a second time.
		Do ("wait 61", $"click {p}_Restart");
		Assert.Equal ("3", Text ("CountdownText"));
		Assert.Equal (1f, Time.timeScale);

		Do ("wait 63", $"click {p}_Quit");
		Assert.False (Shown ($"{p}_FailWindow"));
		Assert.True (Shown ($"{p}_Starter1") && Shown ("CP_Starters"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void SavedMissionArraysAreSizedToTheMissionsKeepingTheirEntries ()
	{
		// Each array has one entry per mission, two of each here, starting at zero.
		Assert.Equal (new[] { 0, 0 }, Saved.checkpointsMission);
		Assert.Equal (new[] { 0, 0 }, Saved.collectCoinsMission);

		Saved.checkpointsMission = new[] { 3 };
		Saved.collectCoinsMission = new[] { 3 };
		SaveManager.Instance.Save ();
		Relaunch ();
		// A saved array shorter than the mission count is grown to it, keeping the earlier entry,
		// and that entry still hides the first starter.
		Assert.Equal (new[] { 3, 0 }, Saved.checkpointsMission);
		Assert.Equal (new[] { 3, 0 }, Saved.collectCoinsMission);
		Assert.False (Shown ("CP_Starter1") || Shown ("Coin_Starter1"));
	}
}
