// Stand-in for the Chartboost SDK (interstitial ads): a plain ad stand-in that logs; showing an
// interstitial raises its close event at once, so the game goes on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBImpressionError { }

	public class CBLocation
	{
		public static CBLocation Default { get; } = new CBLocation();

		public override string ToString()
		{
			return "Default";
		}
	}

	public class Chartboost
	{
		static List<CBLocation> cached = new List<CBLocation>();

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains(location);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("[Chartboost] interstitial cached at " + location);
			cached.Add(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("[Chartboost] interstitial shown at " + location);
			cached.Remove(location);
			if (didCloseInterstitial != null)
				didCloseInterstitial(location);
		}
	}
}
