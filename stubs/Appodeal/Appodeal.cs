// Stand-in for the Appodeal ads SDK: the ad types asked for at initialize are loaded, and show
// prints the ad that would be shown.
using System;

namespace AppodealAds.Unity.Api {
	public class Appodeal {
		public const int INTERSTITIAL = 1;
		public const int NON_SKIPPABLE_VIDEO = 2;

		static int loaded;

		public static void initialize (string appKey, int adTypes) {
			loaded |= adTypes;
		}

		public static bool isLoaded (int adTypes) {
			return (loaded & adTypes) == adTypes;
		}

		public static void show (int adTypes) {
			Console.WriteLine ("APPODEAL showed " + (adTypes == INTERSTITIAL ? "an interstitial" : "ad type " + adTypes));
		}
	}
}
