// Stand-in for Unity Ads (UnityEngine.Monetization, UnityEngine.Advertisements): once initialized every placement is ready, and a shown ad finishes.
using System;

namespace UnityEngine.Monetization
{
	public enum ShowResult { Finished }

	public class PlacementContent
	{
	}

	public class ShowAdPlacementContent : PlacementContent
	{
		public void Show(Action<ShowResult> finishCallback)
		{
			finishCallback(ShowResult.Finished);
		}
	}

	public static class Monetization
	{
		internal static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return initialized;
		}

		public static PlacementContent GetPlacementContent(string placementId)
		{
			return initialized ? new ShowAdPlacementContent() : null;
		}
	}
}

namespace UnityEngine.Advertisements
{
	// The same SDK: ready once Monetization is initialized.
	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			return UnityEngine.Monetization.Monetization.IsReady(placementId);
		}
	}
}
