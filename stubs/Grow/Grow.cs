// Stand-in for the GROW services: starting them only reports that it ran, and a second start
// reports that they already run.
using System;

namespace Grow.Highway {
	public static class GrowHighway {
		static bool started;

		public static void Initialize () {
			Console.WriteLine (started ? "GROW Highway already initialized" : "GROW Highway initialized");
			started = true;
		}
	}
}

namespace Grow.Sync {
	public static class GrowSync {
		static bool started;

		public static void Initialize (bool modelSync, bool stateSync) {
			Console.WriteLine (started ? "GROW Sync already initialized" : "GROW Sync initialized");
			started = true;
		}
	}
}
