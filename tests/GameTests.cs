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
		File.Delete("playerprefs.txt");
		Console.SetOut(output);
	}

	static string run(string command) => Example.run(command);

	[Fact]
	public void launchInitialisesTheServicesAndReadsTheBest()
	{
		File.WriteAllText("playerprefs.txt", "best=7\n");
		Example.start();
		Assert.Equal("GameAnalytics: initialized\nAppodeal: initialized for interstitial, banner, rewarded video\nAppodeal: showing banner at the bottom\n", output.ToString().Replace("\r", ""));
		Assert.StartsWith("menu", Example.screen());
		Assert.Contains("Best:7", run("start"));
	}

	[Fact]
	public void startShowsAFullClock()
	{
		Example.start();
		run("wait 3");
		Assert.StartsWith("game | time 600 | score 0 | Best:0", run("start"));
		Assert.Contains("time 600", run("wait 0.9"));
		Assert.Contains("time 599", run("wait 0.1"));
	}

	[Fact]
	public void theRoundEndsAtZeroAndTheBestIsSavedOnlyWhenBeaten()
	{
		File.WriteAllText("playerprefs.txt", "best=4\n");
		Example.start();
		run("start");
		GameEngine.instance.addScore(3);
		Assert.Contains("game | time 1 | score 3 | Best:4", run("wait 599"));
		Assert.StartsWith("end | time 0", run("wait 1"));
		Assert.Equal("best=4", File.ReadAllText("playerprefs.txt").Trim());

		Example.start();
		run("start");
		GameEngine.instance.addScore(5);
		Assert.Contains("Best:5", run("wait 600"));
		Example.start();
		Assert.Contains("Best:5", run("start"));
	}

	[Fact]
	public void dragMovesTheHoleWithinTheGroundOnlyInAGame()
	{
		Example.start();
		Assert.Contains("hole (0.00, 0.00, 0.00)", run("drag 200 300 1"));
		run("start");
		Assert.Contains("hole (1.60, 0.00, 2.40)", run("drag 200 300 1"));
		Assert.Contains("hole (20.00, 0.00, -20.00)", run("drag 10000 -10000 1"));
	}

	[Fact]
	public void theCameraKeepsItsOffset()
	{
		Example.start();
		run("start");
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
		run("wait 599");
		string ended = places();
		run("wait 2");
		Assert.Equal(ended, places());
	}

	[Fact]
	public void restartShowsAnAdAndBuildsTheSceneAgain()
	{
		Example.start();
		Assert.Equal("that button is not on the screen", run("restart"));
		run("start");
		GameEngine.instance.addScore(2);
		run("drag 100 0 1");
		run("wait 600");
		var oldHole = Example.hole;
		Assert.StartsWith("menu | time  | score  |  | hole (0.00, 0.00, 0.00)", run("restart"));
		Assert.Contains("Appodeal: showing interstitial", output.ToString());
		Assert.NotSame(oldHole, Example.hole);
		Assert.Contains("Best:2", run("start"));
	}

	[Fact]
	public void startBiggerShowsARewardedVideoThenAWiderHole()
	{
		Example.start();
		Assert.StartsWith("game | time 600 | score 0 | Best:0 | hole (0.00, 0.00, 0.00) scale (1.50, 1.00, 1.50)", run("bigger"));
		Assert.EndsWith("Appodeal: showing rewarded video\nVideo shown\nVideo closed\n", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void focusResumesTheAds()
	{
		Example.start();
		run("focus");
		Assert.EndsWith("Appodeal: resumed\n", output.ToString().Replace("\r", ""));
	}
}
