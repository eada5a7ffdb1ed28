/*
 * Runs the game's SDK setup and its rewarded and full-screen ads. Awake starts the Facebook SDK
 * and Google Play Games, and Start starts Unity Monetization and AdMob and preloads one
 * interstitial and one rewarded video. ShowVideoReward tries the AdMob rewarded video first and
 * falls back to the Unity Ads "rewardedVideo" placement. Each network pays out through its own
 * callback: AdMob through HandleRewardBasedVideoRewarded and Unity through AdFinished. The static
 * isDouble flag decides whether a reward doubles the win gold or grants the gift.
 */
using System.Collections;
using DG.Tweening;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Monetization;
using Facebook.Unity;

public class AdsVideoController : MonoBehaviour
{
	public static AdsVideoController singleton;

	public static string gameId = "YOUR_UNITY_ADS_GAME_ID";
	
	public static InterstitialAd interstitial;

	public static RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// Set by ShowVideoRewardDouble and read by both reward callbacks to choose between the
	/// double-gold reward and the diamond or soul-stone gift.
	/// </summary>
	public static bool isDouble;

	private void Awake()
	{
		// Either branch ends in FB.ActivateApp: directly when the SDK is already up, or through
		// InitCallback once FB.Init completes.
		if (!FB.IsInitialized)
		{
			FB.Init(InitCallback, OnHideUnity);
		}
		else
		{
			FB.ActivateApp();
		}
		// A default client configuration is built, and Activate makes Play Games the active social
		// platform.
		PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(configuration);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
	}

	private void Start()
	{
		Monetization.Initialize(gameId, testMode: false);
		MobileAds.Initialize("YOUR_ADMOB_APP_ID");
		InitRewardedVideo();
		RequestInterstitial();
	}

	/// <summary>
	/// RewardBasedVideoAd.Instance is a shared object, so running this a second time would
	/// subscribe the handlers again and each reward would be paid more than once.
	/// </summary>
	private void InitRewardedVideo()
	{
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		LoadRewardedVideo();
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the dialog does not appear.
	/// </summary>
	private IEnumerator ShowDialog()
	{
		yield return new WaitForSeconds(1f);
		DialogManager.ShowMessageDialog("The Gift has been received successfully!");
	}

	private void OnHideUnity(bool isGameShown)
	{
	}

	/// <summary>
	/// Each call replaces the static interstitial with a new object and starts loading it.
	/// </summary>
	public static void RequestInterstitial()
	{
		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
			FB.LogAppEvent("Run", 1f);
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	public static void LoadRewardedVideo()
	{
		string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adUnitId);
	}

	/// <summary>
	/// Requires Start to have run RequestInterstitial first. When the ad has not finished loading,
	/// the call does nothing.
	/// </summary>
	public static void ShowAdsFull()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}

	/// <summary>
	/// When neither network has an ad ready, nothing is shown and no reward is given.
	/// </summary>
	public static void ShowVideoReward()
	{
		if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
			// The next rewarded video is requested as soon as this one is shown, so an ad is more
			// likely to be ready for the next call.
			LoadRewardedVideo();
		}
		else if (Monetization.IsReady("rewardedVideo"))
		{
			ShowAdPlacementContent showAdPlacementContent = Monetization.GetPlacementContent("rewardedVideo") as ShowAdPlacementContent;
			if (showAdPlacementContent != null)
			{
				showAdPlacementContent.Show(AdFinished);
			}
		}
	}

	/// <summary>
	/// Unity Ads path. Only ShowResult.Finished pays out, so skipped or failed views give nothing.
	/// With isDouble it raises the "WatchAds" event instead of calling DoubleGold directly.
	/// Otherwise BonusGift 1 gives 35 diamonds and any other value gives 2 soul stones of type
	/// SystemGiftController.typeSoul.
	/// </summary>
	public static void AdFinished(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			if (isDouble)
			{
				DialogManager.ShowMessageDialog("The Gift has been received successfully!");
				EventManager.TriggerEvent("WatchAds", null);
			}
			else
			{
				DialogManager.ShowMessageDialog("The Gift has been received successfully!");
				if (GameManager.BonusGift == 1)
				{
					GameManager.totalDiamond += 35;
				}
				else
				{
					GameManager.soulStone[SystemGiftController.typeSoul] += 2;
				}
			}
		}
	}

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	/// <summary>
	/// AdMob path. The dialog appears one second later through the coroutine. With isDouble, the
	/// first SystemWinController in the scene has its gold doubled, so one must exist at that
	/// moment.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if (isDouble)
		{
			StartCoroutine(ShowDialog());
			Object.FindObjectOfType<SystemWinController>().DoubleGold();
			return;
		}
		StartCoroutine(ShowDialog());
		if (GameManager.BonusGift == 1)
		{
			GameManager.totalDiamond += 35;
		}
		else
		{
			GameManager.soulStone[SystemGiftController.typeSoul] += 2;
		}
	}

	public static void ShowVideoRewardDouble()
	{
		isDouble = true;
		ShowVideoReward();
	}
}
