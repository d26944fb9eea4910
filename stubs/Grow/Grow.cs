// Stand-in for the GROW services: starting them only reports that it ran.
using System;

namespace Grow.Highway {
	public static class GrowHighway {
		public static void Initialize () {
			Console.WriteLine ("GROW Highway initialized");
		}
	}
}

namespace Grow.Sync {
	public static class GrowSync {
		public static void Initialize (bool modelSync, bool stateSync) {
			Console.WriteLine ("GROW Sync initialized");
		}
	}
}
