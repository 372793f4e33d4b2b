/*
 * Runs a round: Awake sets up analytics, ads and the saved best score, startGame resets a
 * 600-second countdown, and Update ticks it down and calls gameOver at zero. addScore grows the
 * player and lifts the camera, and a fully watched rewarded video starts a round with a larger
 * player.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameEngine : MonoBehaviour, IRewardedVideoAdListener
{
	int time;
	int score;
	int best;
	int scaleCounter;
	float counter;
	public static GameEngine instance;
	public GameObject player;
	public bool isGameRunning;
	public GameObject analytics;

	void Awake()
    {
		instance = this;

		GameAnalytics.Initialize();

		Appodeal.disableNetwork("mobvista");

		string appKey = "YOUR_APPODEAL_APP_KEY";
		Appodeal.disableLocationPermissionCheck();
		Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO| Appodeal.BANNER);
		Appodeal.setRewardedVideoCallbacks(this);
		Appodeal.show(Appodeal.BANNER_BOTTOM);

		best = PlayerPrefs.GetInt("best", 0);
	}

	void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus)
		{
			Appodeal.onResume();
		}
	}

	void Update()
    {
		counter += Time.deltaTime;

		// time > 0 stops the countdown before the first round and after gameOver; counter is cast
		// down to whole seconds and then cleared, so 1.3 seconds counts as 1.
		if (counter >= 1 && time > 0)
		{
			time -= (int)counter;
			counter = 0;
			UI.instance.setTimeText(time);
			if (time <= 0)
			{
				gameOver();
			}
		}
	}

	void startGame(bool bigger)
	{
		// Scale is reset first so a bigger start is 1.5 times the base size rather than compounded
		// on a previous round's growth.
		player.transform.localScale = Vector3.one;

		if(bigger)
			player.transform.localScale = new Vector3(player.transform.localScale.x * 1.5f, 1, player.transform.localScale.z * 1.5f);

		UI.instance.showGame();
		isGameRunning = true;
		time = 60 * 10;
		counter = 0;
		score = 0;
		scaleCounter = 0;
		UI.instance.setScoreText(score);
		UI.instance.setTimeText(time);
		UI.instance.setBestText(best);
	}

	public void addScore(int scr)
	{
		score += scr;
		scaleCounter += scr;

		// Growth happens once the running count passes 15, e.g. scores adding up to 16 scale x and
		// z by 1.1 and reset the count to zero.
		if (scaleCounter > 15)
		{
			scaleCounter = 0;
			player.transform.localScale = new Vector3(player.transform.localScale.x * 1.1f, 1, player.transform.localScale.z * 1.1f);
			Camera.instance.up();
		}

		UI.instance.setScoreText(score);
	}

	void gameOver()
	{
		isGameRunning = false;

		if (score > best)
		{
			best = score;
			UI.instance.setBestText(best);
			PlayerPrefs.SetInt("best", best);
		}

		UI.instance.showEnd();
	}

	public void clickStart()
	{
		startGame(false);
	}

	public void clickRestart()
	{
		Appodeal.show(Appodeal.INTERSTITIAL);
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void startBigger()
	{
		if (Appodeal.canShow(Appodeal.REWARDED_VIDEO))
		{
			Appodeal.show(Appodeal.REWARDED_VIDEO);
		}
	}

	public void onRewardedVideoLoaded()
	{
		print("Video loaded");
	}

	public void onRewardedVideoFailedToLoad()
	{
		print("Video failed");
	}

	public void onRewardedVideoShown()
	{
		print("Video shown");
	}

	public void onRewardedVideoClosed(bool finished)
	{
		print("Video closed");
	}

	public void onRewardedVideoFinished(int amount, string name)
	{
		startGame(true);
	}
}
