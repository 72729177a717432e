/*
 * Each test builds a fresh Level and drives it through Level.Run commands, Level.Press or direct
 * changes to objects and statics, then checks object state, static game fields, PlayerPrefs,
 * Application fields and console output. The engine stub keeps its state in statics, so the
 * constructor resets the game's static flags and counters, and the assembly attribute turns off
 * parallel runs so tests never share that state at once. Console output is captured because the ad
 * stub reports only by printing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's level and drives it with the example's commands.
public class LevelTests
{
	/// <summary>
	/// Field initializers run before the constructor body, so the level is built first and the
	/// static resets below follow it.
	/// </summary>
	readonly Level level = new Level();
	readonly StringWriter console = new StringWriter();

	public LevelTests()
	{
		GAMEStates.killedEnimies = 0;
		GAMEStates.ispauseActive = false;
		ButtonsRaycasting.isShoot = false;
		// Captures the ad and load lines that the stubs print, for the "ad:" assertions.
		Console.SetOut(console);
	}

	static Transform At(string name) => Level.Find(name).transform;
	static bool On(string name) => Level.Find(name).activeSelf;
	/// <summary>
	/// Reads, in order, the main buttons, the player, the pause panel, time scale and volume; a
	/// paused game gives "False False True 0 0".
	/// </summary>
	static string Playing() => $"{On("butttons")} {On("player")} {On("pause")} {Time.timeScale} {AudioListener.volume}";

	[Fact]
	public void ShootKillsTheFirstEnemyInLine()
	{
		level.Run("tap shoot");
		Assert.Equal(1, GAMEStates.killedEnimies);
		// The gun looks along +z at enemies at z 10 and 20; the nearer one dies, and since
		// destroyed objects leave the list at frame end, Find now returns the one at 20.
		Assert.Equal(20, At("enemy").position.z);
		Assert.Equal("1", level.states.killedEnemiestxt.text);
		Assert.True(ButtonsRaycasting.isShoot);
	}

	[Fact]
	public void ShotWithNothingOrANonEnemyInLineKillsNothing()
	{
		// Heading 180 turns the gun to -z, where no box lies.
		At("gun").localEulerAngles = new Vector3(0, 180, 0);
		level.Run("tap shoot");
		At("gun").localEulerAngles = new Vector3(0, 0, 0);
		// An untagged box at z 5 is hit before the enemy at z 10, so nothing dies.
		new GameObject("crate").AddComponent<Collider>().transform.position = new Vector3(0, 0, 5);
		level.Run("tap shoot");
		Assert.Equal(0, GAMEStates.killedEnimies);
		Assert.Equal(10, At("enemy").position.z);
	}

	[Fact]
	public void PressTintsTheButtonGrayAndReleaseWhite()
	{
		var sprite = Level.Find("camera").GetComponent<SpriteRenderer>();
		level.Press("camera", true);
		Assert.Equal(Color.gray, sprite.color);
		level.Press("camera", false);
		Assert.Equal(Color.white, sprite.color);
	}

	[Fact]
	public void CameraTapsCycleTheCamerasAndTurnOnCam1WhenNoneIs()
	{
		// Each tap must leave exactly the next camera on: cam2, then cam3, then back to cam1.
		foreach (var next in new[] { "cam2", "cam3", "cam1" })
		{
			level.Run("tap camera");
			Assert.Equal(new[] { next }, new[] { "cam1", "cam2", "cam3" }.Where(On));
		}
		Level.Find("cam1").SetActive(false);
		level.Run("tap camera");
		Assert.True(On("cam1"));
	}

	[Fact]
	public void PauseAndResumeByTapOrEscape()
	{
		foreach (var (pause, resume) in new[] { ("tap pause", "tap resume"), ("esc", "esc") })
		{
			level.Run(pause);
			level.Run("wait 1");
			Assert.Equal("False False True 0 0", Playing());
			level.Run(resume);
			level.Run("wait 1");
			Assert.Equal("True True False 1 1", Playing());
		}
		Assert.Contains("ad: interstitial", console.ToString());
		Assert.Contains("ad: loadAd", console.ToString());
	}

	[Theory]
	[InlineData("failed")]
	[InlineData("complete")]
	public void EscapeIsIgnoredWhileAnEndScreenShows(string screen)
	{
		// The end screen is switched on directly, without playing to the end.
		Level.Find(screen).SetActive(true);
		level.Run("esc");
		Assert.True(On("butttons"));
		Assert.False(On("pause"));
	}

	[Theory]
	[InlineData("restart", "Level1")]
	[InlineData("menu", "MenuScene")]
	[InlineData("next", "Level2")]
	public void LevelButtonsResetThenLoad(string button, string scene)
	{
		// Pausing makes the restart and menu buttons active, and showing the complete screen makes
		// next active; Press only finds buttons on active objects.
		level.Run("tap pause");
		Level.Find("complete").SetActive(true);
		GAMEStates.killedEnimies = 1;
		// Clearing the captured output proves that the interstitial line comes from the level
		// button, not from the pause tap.
		console.GetStringBuilder().Clear();
		level.Run("tap " + button);
		Assert.Equal(scene, Application.levelToLoad);
		Assert.Equal((false, true, 0), (GAMEStates.ispauseActive, On("loading"), GAMEStates.killedEnimies));
		Assert.Contains("ad: interstitial", console.ToString());
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		level.Run("tap pause");
		level.Run("tap rate");
		Assert.StartsWith("market://details?id=", Application.url);
	}

	[Fact]
	public void KillingEveryEnemyShowsTheCompleteScreen119FramesLater()
	{
		PlayerPrefs.SetInt("opl", 0);
		level.Run("tap shoot");
		level.Run("tap shoot");
		Assert.False(On("butttons") || On("player"));
		// The complete screen must still be hidden after 118 frames and shown after the 119th.
		level.Run("wait 118");
		Assert.False(On("complete"));
		level.Run("wait 1");
		Assert.True(On("complete"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("opl"));
	}

	[Theory]
	[InlineData(10, 0)]
	[InlineData(1, 5)]
	public void OplIsNotRaisedOnLevel10NorLowered(int buildIndex, int opl)
	{
		// Index 10 is "Level10", where opl stays 0; on Level1 a stored 5 is not lowered.
		Application.loadedLevel = buildIndex;
		PlayerPrefs.SetInt("opl", opl);
		GAMEStates.killedEnimies = 2;
		level.Run("wait 1");
		Assert.Equal(opl, PlayerPrefs.GetInt("opl"));
	}

	[Fact]
	public void HealthBarFollowsHealthAndZeroShowsTheFailedScreen()
	{
		level.Run("wait 1");
		// The first frame starts the scripts; one call takes health from 100 to 99.
		playerhealth.sethealth();
		Assert.Equal(99, playerhealth.playerhlth);
		// 99 - 49 = 50, so the bar's x scale is 50 / 100 = 0.5.
		level.Run("hurt 49");
		level.Run("wait 1");
		Assert.Equal(0.5f, At("healthbar").localScale.x);
		level.Run("hurt 50");
		level.Run("wait 119");
		Assert.False(On("failed"));
		level.Run("wait 1");
		Assert.True(On("failed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ReleaseOverAHiddenButtonDoesNothing()
	{
		// The resume button sits on the hidden pause panel, so releasing over it shows no ad.
		Input.mousePosition = At("resume").position - At("uicam").position;
		Input.mouseUp = true;
		level.Run("wait 1");
		Assert.DoesNotContain("ad:", console.ToString());
	}

	[Fact]
	public void RickshawWaitsThenPatrolsSwitchesCamerasStopsAndEnds()
	{
		var rickshaw = Level.Find("rickshaw");
		level.Run("wait 1");
		Assert.False(On("rider") || On("PingPongCam") || On("SmoothCamera") || enemyInstantiate.isEnemyins);
		level.Run("wait 199");
		Assert.True(On("SmoothCamera") && !On("PingPongCam") && !On("Animatedcamera") && !rickshaw.GetComponent<Rigidbody>().isKinematic);
		level.Run("wait 60");
		Assert.True(On("PingPongCam") && !On("SmoothCamera") && !On("rider"));
		level.Run("wait 100");
		var stop = rickshaw.transform.position;
		level.Run("wait 50");
		Assert.Equal(stop, rickshaw.transform.position);
		Assert.True(stop.z > 2 && On("rider") && enemyInstantiate.isEnemyins && rickshaw.GetComponent<Rigidbody>().isKinematic);
		// A trigger tagged "EndPoint" placed where the rickshaw stopped makes it destroyed on the
		// next frame.
		var end = new GameObject("end") { tag = "EndPoint" };
		end.AddComponent<Collider>().isTrigger = true;
		end.transform.position = stop;
		level.Run("wait 1");
		Assert.Null(Level.Find("rickshaw"));
	}

	[Fact]
	public void EnemyWalksAndTurnsAtMove()
	{
		var enemy = At("enemy");
		// A frame is 0.02 s at time scale 1, so 50 frames are one second of walking.
		level.Run("wait 50");
		Assert.Equal(1, enemy.position.x, 2);
		level.Run("wait 80");
		Assert.Equal(-90, enemy.localEulerAngles.y);
	}

	[Fact]
	public void CivilianRunsOnceTheEnemyIsOutAndTurnsAtMove()
	{
		var civilian = At("civilian");
		level.Run("wait 50");
		Assert.Equal(1, civilian.position.z, 2);
		Assert.Null(civilian.GetComponent<Animator>().runtimeAnimatorController);
		enemyInstantiate.isEnemyins = true;
		level.Run("wait 25");
		Assert.Equal(3, civilian.position.z, 2);
		Assert.Equal("run", civilian.GetComponent<Animator>().runtimeAnimatorController.name);
		level.Run("wait 60");
		Assert.Equal(-180, civilian.localEulerAngles.y);
	}

	[Fact]
	public void ExampleClassWalksSwitchesToMaincam1AndTurnsAtBond()
	{
		var walker = At("ExampleClass");
		level.Run("wait 20");
		// 20 frames are 0.4 s, so walking at one unit a second gives z 0.4.
		Assert.Equal(0.4, walker.position.z, 2);
		Assert.False(On("maincam1"));
		level.Run("wait 10");
		Assert.True(On("maincam1") && !On("c2"));
		level.Run("wait 100");
		Assert.Equal(-180, walker.localEulerAngles.y);
	}

	[Fact]
	public void ExampleClass1MovesTwoUnitsASecond()
	{
		level.Run("wait 50");
		// 50 frames are one second, so two units a second ends at z 2.
		Assert.Equal(2, At("ExampleClass1").position.z, 2);
	}

	[Theory]
	[InlineData("Exampleclass2")]
	[InlineData("Exampleclass3")]
	public void RootMotionWalksAndJumpsAtBond(string name)
	{
		var walker = At(name);
		level.Run("wait 1");
		Assert.Equal(-0.2, walker.position.x, 2);
		level.Run("wait 40");
		Assert.True(walker.position.x > 100);
	}
}
