using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using ChartboostSDK;

namespace CyraRix
{
	public class AdManager : MonoBehaviour
	{
		public bool shouldShowAds{ get { return !PlayerData.GetBool (PlayerData.Keys.NO_ADS_PURCHASED, false); } }
		public int roundsBetweenInterstitialAds = 3 ;
		private int roundsSinceLastInterstitialAd;

		// ADMOB
		BannerView bannerView;
		public string adMobUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";

		// CHARTBOOST
		System.Action interstitialCallbackFn;

		// Use this for initialization
		void Start()
		{
			Globals.adManager = this;

			roundsSinceLastInterstitialAd = 0;

			Debug.Log ("AdManager.Start() - shouldShowAds = " + shouldShowAds);

			// ADMOB
			Debug.Log ("AdManager - Initializing Android");
			bannerView = new BannerView (adMobUnitId, AdSize.SmartBanner, AdPosition.Top);
			bannerView.LoadAd (createAdRequest ());

			#if UNITY_ANDROID
			// CHARTBOOST
			Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
			Chartboost.didDismissInterstitial += didCloseInterstitial;
			Chartboost.didCloseInterstitial += didCloseInterstitial;
			Chartboost.didClickInterstitial += didClickInterstitial;
			#endif
		}

		AdRequest createAdRequest()
		{	
			AdRequest request = new AdRequest.Builder ()
				.AddTestDevice ("SIMULATOR")
				.Build ();
			return request;
		}

		// CHARTBOOST
		void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
		{
			Debug.Log(string.Format("AdManager - didFailToLoadInterstitial: {0} at location {1}", error, location));
			if (interstitialCallbackFn != null)
			{
				interstitialCallbackFn ();
				interstitialCallbackFn = null;
			}
		}
		
		void didClickInterstitial(CBLocation location)
		{
			Globals.analytics.logEvent ("admanager.chartboost.interstitial.clicked");

			Debug.Log("AdManager - didClickInterstitial");
			if (interstitialCallbackFn != null)
			{
				interstitialCallbackFn ();
				interstitialCallbackFn = null;
			}
		}
		
		void didCloseInterstitial(CBLocation location)
		{
			Debug.Log(string.Format("AdManager - didCloseInterstitial: {0}", location));
			if (interstitialCallbackFn != null)
			{
				interstitialCallbackFn ();
				interstitialCallbackFn = null;
			}
		}

		public void PrepInterstitialAd()
		{
			#if UNITY_ANDROID
			if (Chartboost.hasInterstitial (CBLocation.Default) == false) {
				Debug.Log ("AdManager - Prepping Interstitial Ad");
				Chartboost.cacheInterstitial (CBLocation.Default);
			}
			#endif
		}

		public void ShowInterstitialAd(System.Action callbackFn)
		{
			if (shouldShowAds)
			{
				roundsSinceLastInterstitialAd--;
				if (roundsSinceLastInterstitialAd <= 0) {
					roundsSinceLastInterstitialAd = roundsBetweenInterstitialAds;

					#if UNITY_ANDROID
					// CHARTBOOST
					interstitialCallbackFn = callbackFn;

					Debug.Log ("AdManager - Showing Interstitial Ad");
					Chartboost.showInterstitial (CBLocation.Default);
					#else
					if (callbackFn != null)
						callbackFn ();
					#endif

				} else {
					if (callbackFn != null)
						callbackFn ();
				}
			}
			else
			{
				Debug.Log("AdManager.ShowInterstitialAd() - Not showing...ads disabled");
				if (callbackFn != null)
					callbackFn ();
			}
		}

		// ADMOB
		public void ShowAd(){
			if (shouldShowAds) {
				Debug.Log("AdManager::ShowAd - showing an ad");
				#if UNITY_ANDROID
				bannerView.Show();
				#endif
			}
		}

		public void HideAd()
		{
			Debug.Log("AdManager::HideAd - hiding ad");
			#if UNITY_ANDROID
			bannerView.Hide();
			#endif
		}

		void OnApplicationPause(bool paused)
		{
		}

		void OnEnable()
		{
			Debug.Log("AdManager::OnEnable - Registering for AdMob Events");
		}

		void OnDisable()
		{
			Debug.Log("AdManager::OnDisable - Unregistering for AdMob Events");
		}

		public void HandleReceivedAd()
		{
			Debug.Log("AdManager::HandleReceivedAd - HandleReceivedAd event received");
		}

		public void HandleFailedToReceiveAd(string message)
		{
			print ("HandleFailedToReceiveAd event received with message:");
			print (message);
		}

		public void HandleShowingOverlay()
		{
			print ("HandleShowingOverlay event received");
		}

		public void HandleDismissedOverlay()
		{
			print ("HandleDismissedOverlay event received");
		}

		public void HandleLeavingApplication()
		{
			print ("HandleLeavingApplication event received");
		}
	}
}
