// Stand-in for the Facebook SDK for Unity (a sign-in and social service): one account, posts kept
// in memory for this run, each shared with the privacy that FB_SHARE_PRIVACY names (EVERYONE
// unless set), as the account would choose in the share dialog.
using System;
using System.Collections.Generic;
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
		static Dictionary<string, string> posts = new Dictionary<string, string> ();
		static Dictionary<string, string> descriptions = new Dictionary<string, string> {
			{ "EVERYONE", "Public" }, { "ALL_FRIENDS", "Your friends" }, { "FRIENDS_OF_FRIENDS", "Friends of friends" }, { "SELF", "Only me" }
		};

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
			string id = userId + "_" + (posts.Count + 1);
			posts[id] = string.IsNullOrEmpty (privacy) ? "EVERYONE" : privacy;
			Console.WriteLine ("FACEBOOK posted " + id + " (" + posts[id] + "): " + linkName + " " + link);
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
			} else if (posts.ContainsKey (path)) {
				string privacy = posts[path];
				string description;
				descriptions.TryGetValue (privacy, out description);
				Dictionary<string, object> p = new Dictionary<string, object> { { "value", privacy }, { "description", description ?? privacy } };
				result = new Result (new Dictionary<string, object> { { "id", path }, { "privacy", p }, { "is_hidden", false } });
			} else {
				result = new Result (new Dictionary<string, object> ());
				result.Error = "Unsupported get request. Object with ID '" + path + "' does not exist";
				result.RawResult = "{\"error\":{\"message\":\"" + result.Error + "\"}}";
			}
			callback (result);
		}
	}
}
