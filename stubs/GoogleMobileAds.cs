// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): an ad loads at once, and showing it is watched to the end.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		static UnityEngine.GameObject life; // the app's run: UnityHost.Reset ends it, and the ad with its listeners

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (life == null)
				{
					life = new UnityEngine.GameObject("[RewardBasedVideoAd]");
					UnityEngine.Object.DontDestroyOnLoad(life);
					instance = new RewardBasedVideoAd();
				}
				return instance;
			}
		}

		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } } // loading never fails
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Watched to the end: the reward is granted.
		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			OnAdRewarded?.Invoke(this, new Reward());
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Shown to the end and closed; a line on the console tells it.
		public void Show()
		{
			UnityEngine.Debug.Log("InterstitialAd: shown");
			loaded = false;
		}
	}
}
