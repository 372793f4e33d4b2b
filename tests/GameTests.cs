/*
 * xUnit tests that play the game through Example's typed commands and check the status line, the
 * printed output and the saved best score. Each test rebuilds the scene with Example.start. Steps
 * are timed in seconds of 32 frames each, because deltaTime is 1/32. The constructor runs before
 * each test, deleting the saved prefs and capturing console output for the assertions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests share the engine's static state one at a time.
public class GameTests
{
	StringWriter output = new StringWriter();

	public GameTests()
	{
		// xUnit builds a new instance for each test, so every test starts with no saved best
		// unless it writes the file itself.
		File.Delete("playerprefs.txt");
		Console.SetOut(output);
	}

	static string run(string command) => Example.run(command);

	[Fact]
	public void launchInitialisesTheServicesAndReadsTheBest()
	{
		File.WriteAllText("playerprefs.txt", "best=7\n");
		Example.start();
		// Carriage returns are stripped so the expected lines match on any platform's newline.
		Assert.Equal("GameAnalytics: initialized\nAppodeal: initialized for interstitial, banner, rewarded video\nAppodeal: showing banner at the bottom\n", output.ToString().Replace("\r", ""));
		Assert.StartsWith("menu", Example.screen());
		Assert.Contains("Best:7", run("start"));
	}

	[Fact]
	public void startShowsAFullClock()
	{
		Example.start();
		// Time spent on the menu does not start the clock.
		run("wait 3");
		Assert.StartsWith("game | time 600 | score 0 | Best:0", run("start"));
		// 0.9 s rounds to 29 frames, so the clock still shows 600; 0.1 s more (3 frames) makes 32
		// frames, one full second.
		Assert.Contains("time 600", run("wait 0.9"));
		Assert.Contains("time 599", run("wait 0.1"));
	}

	[Fact]
	public void theRoundEndsAtZeroAndTheBestIsSavedOnlyWhenBeaten()
	{
		// One round runs with a saved best above the round's 16 points and one with a best below
		// them.
		foreach (int best in new[] { 20, 4 })
		{
			File.WriteAllText("playerprefs.txt", "best=" + best);
			Example.start();
			run("start");
			run("drag 0 300 2");
			Assert.Contains("game | time 1 | score 16", run("wait 597"));
			Assert.StartsWith("end | time 0", run("wait 1"));
			// The file is rewritten only when 16 beats the saved value, so it keeps 20 and becomes
			// 16 in place of 4.
			Assert.Equal("best=" + Math.Max(best, 16), File.ReadAllLines("playerprefs.txt")[0]);
		}
		Example.start();
		Assert.Contains("Best:16", run("start"));
	}

	[Fact]
	public void dragMovesTheHoleWithinTheGroundOnlyInAGame()
	{
		Example.start();
		// Before start, a drag leaves the hole at the origin.
		Assert.Contains("hole (0.00, 0.00, 0.00)", run("drag 200 300 1"));
		run("start");
		// As the expected values show, the hole moves 0.008 units per pixel of offset per second
		// held: 200 and 300 over 1 s give 1.6 and 2.4.
		Assert.Contains("hole (1.60, 0.00, 2.40)", run("drag 200 300 1"));
		// A huge drag stops at 20 on each axis, inside the ground's edges.
		Assert.Contains("hole (20.00, 0.00, -20.00)", run("drag 10000 -10000 1"));
	}

	[Fact]
	public void theCameraKeepsItsOffset()
	{
		Example.start();
		run("start");
		// The camera ends at the hole's position plus the starting offset (0, 10, -8).
		Assert.Contains("hole (-1.60, 0.00, 0.80) scale (1.00, 1.00, 1.00) | camera (-1.60, 10.00, -7.20)", run("drag -200 100 1"));
	}

	[Fact]
	public void fakePlayersWanderOnlyDuringAGame()
	{
		Example.start();
		Func<string> places = () => string.Join(" ", Example.fakePlayers.Select(f => f.transform.position));
		string before = places();
		run("wait 1");
		Assert.Equal(before, places());
		run("start");
		run("wait 1");
		Assert.NotEqual(before, places());
		// 599 s more ends the round, after which the fake players stop moving.
		run("wait 599");
		string ended = places();
		run("wait 2");
		Assert.Equal(ended, places());
	}

	[Fact]
	public void restartShowsAnAdAndBuildsTheSceneAgain()
	{
		Example.start();
		// On the menu the end panel is hidden, so restart is refused.
		Assert.Equal("that button is not on the screen", run("restart"));
		run("start");
		run("drag 0 300 2");
		run("wait 600");
		var oldHole = Example.hole;
		// Restart reloads the scene: the texts are empty again and the hole is back at the origin.
		Assert.StartsWith("menu | time  | score  |  | hole (0.00, 0.00, 0.00)", run("restart"));
		Assert.Contains("Appodeal: showing interstitial", output.ToString());
		Assert.NotSame(oldHole, Example.hole);
		Assert.Contains("Best:16", run("start"));
	}

	[Fact]
	public void startBiggerShowsARewardedVideoThenAWiderHole()
	{
		Example.start();
		// bigger goes straight into a game with the hole widened to 1.5 on x and z.
		Assert.StartsWith("game | time 600 | score 0 | Best:0 | hole (0.00, 0.00, 0.00) scale (1.50, 1.00, 1.50)", run("bigger"));
		// The stub fires the rewarded callbacks at once, so the listener's lines follow the show
		// line directly.
		Assert.EndsWith("Appodeal: showing rewarded video\nVideo shown\nVideo closed\n", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void focusResumesTheAds()
	{
		Example.start();
		run("focus");
		Assert.EndsWith("Appodeal: resumed\n", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void aStillHoleCutsTheOneTriangleUnderIt()
	{
		Example.start();
		// The triangle count stays the same from one second to the next while the hole does not
		// move.
		Assert.Contains("ground 3359 triangles", run("wait 1"));
		Assert.Contains("ground 3359 triangles", run("wait 1"));
		// A ray through the origin falls through the cut, while one at (-0.3, 0.45) still hits the
		// ground.
		Assert.False(Physics.Raycast(new Vector3(0, 1, 0), Vector3.down, out RaycastHit hit, Mathf.Infinity));
		Assert.True(Physics.Raycast(new Vector3(-0.3f, 1, 0.45f), Vector3.down, out hit, Mathf.Infinity));
	}

	[Fact]
	public void objectsNearTheHoleFallOnlyWhereTheGroundIsCut()
	{
		Example.start();
		run("start");
		Func<int, bool> gravity = k => Example.food[k].GetComponent<Rigidbody>().useGravity;
		Assert.Contains("fallen 0", run("wait 1"));
		// Food 0 and 6 lie 2 units along +z and -z from the hole and have gravity; food 2, 4 units
		// along +z, does not.
		Assert.True(gravity(0) && gravity(6) && !gravity(2));
		// Dragging 4.8 along +z drops the three foods of the +z row.
		Assert.Contains("fallen 3", run("drag 0 300 2"));
		Assert.False(gravity(6));
		Assert.Equal(0.01f, Example.food[0].transform.position.x);
	}

	[Fact]
	public void fallenObjectsScoreByTagAndPopUp()
	{
		Example.start();
		run("start");
		run("drag 0 300 0.8");
		// Each wait of 0.03125 s is one frame, so this samples the popup's scale over 64 frames,
		// or 2 s.
		var scales = Enumerable.Range(0, 64).Select(i => run("wait 0.03125")).Select(s => Example.popup.transform.localScale.x).ToList();
		Assert.Equal("+8", Example.popup.text);
		Assert.Equal(0.47f, scales.First(s => s > 0), 2);
		// Between growing and shrinking, the popup stays at full size for 11 or 12 of the sampled
		// frames.
		Assert.InRange(scales.Count(s => s == 1), 11, 12);
		Assert.Equal(0, scales.Last());

		// Puts the first fake player at food 4's spot; the assertions then check that food 4 fell,
		// that the score reached 19 and that +6 was the last popup.
		Example.fakePlayers[0].transform.position = new Vector3(3, 0, 0);
		run("drag 0 -300 2");
		run("drag 0 -100 2");
		string screen = run("wait 1");
		Assert.Contains("score 19", screen);
		Assert.Contains("popup \"+6\"", screen);
		Assert.True(Example.food[4].transform.position.y < 0);
	}

	[Fact]
	public void pastFifteenPointsTheHoleGrowsAndTheCameraRises()
	{
		Example.start();
		run("start");
		run("drag 0 300 2");
		// At 16 points the hole's scale is 1.1, and the camera is 1 higher at y 11 while keeping
		// its -8 z offset from the hole's 4.8.
		Assert.Contains("score 16 | Best:0 | hole (0.00, 0.00, 4.80) scale (1.10, 1.00, 1.10) | camera (0.00, 11.00, -3.20)", run("wait 0.1"));
	}
}
