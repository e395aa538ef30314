/*
 * Declares banner positions and the contracts used by ad code: public listener interfaces for
 * banner, interstitial and video events, an internal listener raising generic ad events, and
 * internal clients for each ad format. The three client interfaces share the same caching,
 * price-floor, network and named-ad members, and differ only in their create, show and destroy
 * calls.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	/// <summary>
	/// Banner placements, pairing top or bottom with portrait or landscape.
	/// </summary>
	public enum AdPosition {
		TopPortrait,
		BottomPortrait,
		TopLandscape,
		BottomLandscape
	}
}

namespace AppodealAds.Unity.Common
{
	/// <summary>
	/// Callbacks an app implements to hear of banner loading, failure, showing and clicks; the
	/// interstitial and video listeners add a close event, and video also a finish event.
	/// </summary>
	public interface IBannerAdListener {
		void onBannerLoaded();
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}

	public interface IInterstitialAdListener {
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface IVideoAdListener {
		void onVideoLoaded();
		void onVideoFailedToLoad();
		void onVideoShown();
		void onVideoFinished();
		void onVideoClosed();
		void onVideoClicked();
	}

	internal interface IAdListener
	{
		void FireRewardUser(int amount);
		void FireAdLoaded();
		void FireAdFailedToLoad(string message);
		void FireAdOpened();
		void FireAdClosing();
		void FireAdClosed();
		void FireAdLeftApplication();
	}

	internal interface IAppodealAdsBannerClient 
	{
		/// <summary>
		/// Only the banner client takes a position when created and an integer adTypes when shown.
		/// </summary>
		void CreateBannerView (string appKey, AdPosition position);
		void LoadAd (AODAdRequest request);
		bool IsLoaded ();
		void ShowBannerView (int adTypes);
		void HideBannerView ();
		void DestroyBannerView();
		void Cache ();
		bool IsPrecache ();
		bool ShowWithPriceFloor();
		void SetAutoCache (bool autoCache);
		void SetOnLoadedTriggerBoth (bool onLoadedTriggerBoth);
		void DisableNetwork(string adName);
		void ShowAdWithAdName(string adName);
	}

	internal interface IAppodealAdsInterstitialClient 
	{
		void CreateInterstitialAd (string appKey);
		void LoadAd (AODAdRequest request);
		bool IsLoaded ();
		void ShowInterstitial ();
		void DestroyInterstitial();
		void Cache ();
		bool IsPrecache ();
		bool ShowWithPriceFloor();
		void SetAutoCache (bool autoCache);
		void SetOnLoadedTriggerBoth (bool onLoadedTriggerBoth);
		void DisableNetwork(string adName);
		void ShowAdWithAdName(string adName);
	}

	internal interface IAppodealAdsVideoClient 
	{
		void CreateVideoAd (string appKey);
		void LoadAd (AODAdRequest request);
		bool IsLoaded ();
		void ShowVideoAd ();
		void DestroyVideoAd();
		void Cache ();
		bool IsPrecache ();
		bool ShowWithPriceFloor();
		void SetAutoCache (bool autoCache);
		void SetOnLoadedTriggerBoth (bool onLoadedTriggerBoth);
		void DisableNetwork(string adName);
		void ShowAdWithAdName(string adName);
	}
}
