// Stand-in of the GameAnalytics SDK: sends nothing, says that it started.
namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void Initialize() => System.Console.WriteLine("GameAnalytics: initialized");
	}
}
