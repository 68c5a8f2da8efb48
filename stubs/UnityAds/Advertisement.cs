// Stand-in for Unity Ads: no ad network here. Once initialized with a game id, every named placement is ready; a shown
// ad is printed on Engine.Out and its result callback gets Finished, as if the player watched it to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static string gameId;

		static Advertisement()
		{
			Engine.Resetting += () => gameId = null;
		}

		public static void Initialize(string gameId)
		{
			Advertisement.gameId = gameId;
			Engine.Out.WriteLine("Unity Ads: initialized with game id " + gameId);
		}

		public static bool IsReady(string placementId)
		{
			return !string.IsNullOrEmpty(gameId) && !string.IsNullOrEmpty(placementId);
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Engine.Out.WriteLine("Unity Ads: showing placement " + placementId + ", result Finished");
			if (showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
