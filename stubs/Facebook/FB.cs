// Stand-in for the Facebook SDK for Unity (a sign-in and social service): one account whose posts
// are kept in the plain-text file that FB_POSTS names (in memory without it), each shared with the
// privacy that FB_SHARE_PRIVACY names (EVERYONE unless set), as the account would choose in the
// share dialog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Facebook.Unity {
	public delegate void InitDelegate ();

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult {
		AccessToken AccessToken { get; }
	}

	public interface IShareResult : IResult {
		string PostId { get; }
	}

	public interface IGraphResult : IResult {
	}

	public class AccessToken {
		public string UserId;
	}

	class Result : ILoginResult, IShareResult, IGraphResult {
		public string Error { get; set; }
		public bool Cancelled { get { return false; } }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public AccessToken AccessToken { get { return new AccessToken { UserId = FB.userId }; } }
		public string PostId { get { return ResultDictionary["postId"] as string; } }

		public Result (Dictionary<string, object> data) {
			ResultDictionary = data;
			RawResult = JsonSerializer.Serialize (data);
		}
	}

	public static class FB {
		internal static string userId = "10001";
		static string email = "player@example.com";
		static Dictionary<string, string[]> posts;
		static Dictionary<string, string> descriptions = new Dictionary<string, string> {
			{ "EVERYONE", "Public" }, { "ALL_FRIENDS", "Your friends" }, { "FRIENDS_OF_FRIENDS", "Friends of friends" }, { "SELF", "Only me" }
		};

		/// <summary>
		/// One line a post: its id, privacy and whether it is hidden (true/false), tab-separated.
		/// </summary>
		static Dictionary<string, string[]> Posts {
			get {
				if (posts == null) {
					posts = new Dictionary<string, string[]> ();
					string file = Environment.GetEnvironmentVariable ("FB_POSTS");
					if (!string.IsNullOrEmpty (file) && File.Exists (file)) {
						foreach (string line in File.ReadAllLines (file)) {
							string[] fields = line.Split ('\t');
							if (fields.Length == 3) {
								posts[fields[0]] = new string[] { fields[1], fields[2] };
							}
						}
					}
				}
				return posts;
			}
		}

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		/// <summary>
		/// The SDK loads in the background and calls back on the main thread after this frame.
		/// </summary>
		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
			Task.CompletedTask.ContinueWith (t => {
				IsInitialized = true;
				onInitComplete ();
			});
		}

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			IsLoggedIn = true;
			Console.WriteLine ("FACEBOOK signed in as " + email);
			callback (new Result (new Dictionary<string, object> { { "user_id", userId }, { "granted_permissions", string.Join (",", permissions) } }));
		}

		public static void FeedShare (string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback) {
			string privacy = Environment.GetEnvironmentVariable ("FB_SHARE_PRIVACY");
			string id = userId + "_" + DateTime.UtcNow.Ticks;
			Posts[id] = new string[] { string.IsNullOrEmpty (privacy) ? "EVERYONE" : privacy, "false" };
			string file = Environment.GetEnvironmentVariable ("FB_POSTS");
			if (!string.IsNullOrEmpty (file)) {
				File.AppendAllText (file, id + "\t" + Posts[id][0] + "\tfalse\n");
			}
			Console.WriteLine ("FACEBOOK posted " + id + " (" + Posts[id][0] + "): " + linkName + " " + link);
			callback (new Result (new Dictionary<string, object> { { "postId", id } }));
		}

		/// <summary>
		/// Answers a post's privacy and visibility, or the account's email; an unknown post is an
		/// error, as a deleted one is.
		/// </summary>
		public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null) {
			string path = query.Split ('?')[0].TrimStart ('/');
			Result result;
			if (path == "me") {
				result = new Result (new Dictionary<string, object> { { "id", userId }, { "email", email } });
			} else if (Posts.ContainsKey (path)) {
				string privacy = Posts[path][0];
				string description;
				descriptions.TryGetValue (privacy, out description);
				Dictionary<string, object> p = new Dictionary<string, object> { { "value", privacy }, { "description", description ?? privacy } };
				result = new Result (new Dictionary<string, object> { { "id", path }, { "privacy", p }, { "is_hidden", Posts[path][1] == "true" } });
			} else {
				result = new Result (new Dictionary<string, object> ());
				result.Error = "Unsupported get request. Object with ID '" + path + "' does not exist";
				result.RawResult = "{\"error\":{\"message\":\"" + result.Error + "\"}}";
			}
			callback (result);
		}
	}
}
