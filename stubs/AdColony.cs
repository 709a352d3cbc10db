// Stand-in for the AdColony SDK: registers zones and prints the video it would show.
using System;
using System.Collections.Generic;

public static class AdColony {
	static HashSet<string> zones = new HashSet<string>();

	public static void Configure(string appVersion, string appId, params string[] zoneIds) {
		zones = new HashSet<string>(zoneIds);
	}

	public static bool IsVideoAvailable(string zoneId) {
		return zones.Contains(zoneId);
	}

	public static void ShowVideoAd(string zoneId) {
		Console.WriteLine("AdColony video " + zoneId);
	}
}
