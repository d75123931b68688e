// Stand-in for Google Mobile Ads (AdMob banners): a plain ad stand-in that logs what it is asked.
// AdFailedToLoadEventArgs stays in src.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static AdSize SmartBanner { get; } = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Debug.Log("[AdMob] banner " + adUnitId + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[AdMob] banner loaded");
		}

		public void Show()
		{
			Debug.Log("[AdMob] banner shown");
		}

		public void Hide()
		{
			Debug.Log("[AdMob] banner hidden");
		}
	}
}
