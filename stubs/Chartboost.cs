// Stand-in for the Chartboost SDK: remembers what was cached and prints what it would show.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		static HashSet<string> cached = new HashSet<string>();

		public static void cacheInterstitial(CBLocation location) {
			cached.Add("interstitial " + location);
		}

		public static void cacheMoreApps(CBLocation location) {
			cached.Add("more apps " + location);
		}

		public static void showInterstitial(CBLocation location) {
			Show("interstitial " + location);
		}

		public static void showMoreApps(CBLocation location) {
			Show("more apps " + location);
		}

		/// <summary>
		/// Only prints the ad and its cache state; the real SDK displays the ad.
		/// </summary>
		static void Show(string ad) {
			Console.WriteLine("Chartboost " + ad + (cached.Contains(ad) ? ", cached" : ", not cached"));
		}
	}
}
