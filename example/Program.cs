// The example host: loads the map scene, then runs the commands read from standard input.
using System;

public static class Program {
	public static void Main () {
		Host host = new Host ();
		host.Run ("load Level");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			host.Run (line);
		}
	}
}
