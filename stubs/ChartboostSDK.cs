// A plain stand-in for the Chartboost ad service: it shows no ad and logs what it was asked.
using UnityEngine;

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		public static void cacheInterstitial(CBLocation location) => Debug.Log("Chartboost: cache interstitial at " + location);
		public static void showInterstitial(CBLocation location) => Debug.Log("Chartboost: show interstitial at " + location);
	}
}
