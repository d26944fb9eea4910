// Stand-in for the Parse backend (a server that can't be had here): the remote config is read
// from config.json beside the build (or the file PARSE_CONFIG names), and saved objects are kept
// in memory and printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse {
	public class ParseConfig {
		Dictionary<string, JsonElement> values;

		public static ParseConfig CurrentConfig { get; private set; }

		/// <summary>
		/// A missing or unreadable file faults the task, as a lost connection would.
		/// </summary>
		public static Task<ParseConfig> GetAsync () {
			try {
				string file = Environment.GetEnvironmentVariable ("PARSE_CONFIG");
				if (string.IsNullOrEmpty (file)) {
					file = Path.Combine (AppContext.BaseDirectory, "config.json");
				}
				ParseConfig config = new ParseConfig ();
				config.values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file));
				CurrentConfig = config;
				return Task.FromResult (config);
			} catch (Exception e) {
				return Task.FromException<ParseConfig> (new IOException ("The connection to the backend was lost: " + e.Message));
			}
		}

		public T Get<T> (string key) {
			JsonElement e = values[key];
			object v = e.ValueKind == JsonValueKind.String ? e.GetString () : e.GetRawText ();
			return (T)Convert.ChangeType (v, typeof (T), CultureInfo.InvariantCulture);
		}
	}

	public class ParseObject {
		public static List<ParseObject> store = new List<ParseObject> ();
		public string ClassName;
		public Dictionary<string, object> values = new Dictionary<string, object> ();

		public ParseObject (string className) {
			ClassName = className;
		}

		public object this[string key] {
			get { return values[key]; }
			set { values[key] = value; }
		}

		public Task SaveAsync () {
			store.Add (this);
			Console.WriteLine ("PARSE saved " + ClassName + " " + JsonSerializer.Serialize (values));
			return Task.CompletedTask;
		}
	}
}
