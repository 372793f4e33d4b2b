// Stand-in of the Appodeal ad SDK: loads nothing, prints each ad that it shows.
using System;
using System.Linq;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1, BANNER = 2, BANNER_BOTTOM = 4, REWARDED_VIDEO = 8;
		static readonly string[] names = { "interstitial", "banner", "banner at the bottom", "rewarded video" };
		static int initialized;
		static IRewardedVideoAdListener rewardedVideoListener;

		static string describe(int adTypes) => string.Join(", ", names.Where((name, bit) => (adTypes >> bit & 1) != 0));

		public static void disableNetwork(string network)
		{
		}

		public static void disableLocationPermissionCheck()
		{
		}

		public static void initialize(string appKey, int adTypes)
		{
			initialized = adTypes;
			Console.WriteLine("Appodeal: initialized for " + describe(adTypes));
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewardedVideoListener = listener;

		/// <summary>
		/// Here canShow needs only the type's bit from initialize, whereas the real SDK also needs
		/// a loaded ad.
		/// </summary>
		public static bool canShow(int adType) => (initialized & adType) != 0;

		public static void show(int adType)
		{
			Console.WriteLine("Appodeal: showing " + describe(adType));
			if (adType == REWARDED_VIDEO && rewardedVideoListener != null)
			{
				rewardedVideoListener.onRewardedVideoShown();
				rewardedVideoListener.onRewardedVideoFinished(1, "reward");
				rewardedVideoListener.onRewardedVideoClosed(true);
			}
		}

		public static void onResume() => Console.WriteLine("Appodeal: resumed");
	}
}
