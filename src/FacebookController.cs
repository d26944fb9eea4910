/*
 * Handles Facebook login, sharing a game post, and checking that the saved post is still public.
 * The result goes into the static POST_SHARED, which AppodealController reads to hold back
 * interstitials. Public methods only set trigger flags, and OnGUI sends each request once the SDK
 * is initialized or logged in, so a share requested before login goes out on a later frame. A
 * share result leads to a Graph API lookup of the post's privacy and hidden fields, and the
 * verified post ID and public flag are kept in PlayerPrefs.
 */
using UnityEngine;
using Facebook.Unity;
using Parse;
using System.Collections.Generic;

public class FacebookController : MonoBehaviour {
	public TextMesh sharePrivacyError;
	public GameObject sharePrivacySuccess;
	public GameObject shareButton;
	public MainDialog dialog;
	public static string KEY_SAVED_USER_EMAIL = "SAVED_USER_EMAIL";
	public static string KEY_PUBLIC_POST_ID = "PUBLIC_POST_ID";
	public static string KEY_PUBLIC_POST_SHARED = "PUBLIC_POST_SHARED";
	/// <summary>
	/// Replaced by the HoursToUnlockFBShare config entry once the config arrives.
	/// </summary>
	public static int hoursToUnlockFBShare = 48;

	/// <summary>
	/// Set true only when a post is confirmed public and not hidden.
	/// </summary>
	public static bool POST_SHARED = false;

	/// <summary>
	/// Labels the pending login request so HandleResult knows which flow answered; it is reset to
	/// Default after each result.
	/// </summary>
	private string currentResultFor = "Default";
	private bool loginTrigger = false;
	private bool shareGameTrigger = false;
	private bool validateSharedPostTrigger = false;
	private bool validateSharedPostInBackgroundTrigger = false;
	private string shareGameTitle = "Panda Warrior";
	private string shareGamePicture = "http://www.brimebex.example/images/panda/featured.png";
	private string shareGameMedia = "http://www.brimebex.example/images/panda/featured.png";
	private string shareAndroidLink = "https://play.google.com/store/apps/details?id=com.brimebex.kungfupanda";
	/// <summary>
	/// Makes Update copy the config values only once, on the first frame the config is non-null.
	/// </summary>
	private bool gotConfig = false;

	public void ShareGame () {
		// The share flag stays set while login is pending, so the share is sent as soon as
		// FB.IsLoggedIn turns true.
		if (!FB.IsLoggedIn) {
			loginTrigger = true;
		}
		shareGameTrigger = true;
	}

	public void ValidateSharedPost () {
		string temp = PlayerPrefs.GetString (KEY_PUBLIC_POST_ID);
		// With no stored post ID nothing has been shared yet, so there is nothing to check.
		if (temp == string.Empty) {
			return;
		}
		
		if (!FB.IsLoggedIn) {
			loginTrigger = true;
		}
		validateSharedPostTrigger = true;
	}

	public void ValidateSharedPostInBackground () {
		string temp = PlayerPrefs.GetString (KEY_PUBLIC_POST_ID);
		if (temp == string.Empty) {
			return;
		}
		
		if (!FB.IsLoggedIn) {
			loginTrigger = true;
		}
		validateSharedPostInBackgroundTrigger = true;
	}

	void Start () {
		if (!FB.IsInitialized) {
            // FBInitComplete runs after initialization and starts a silent check of any earlier
            // post.
            FB.Init (FBInitComplete, null);
        }
	}
	
	void Update () {
		// GetConfig fills the config on a background task; polling here picks it up on the main
		// thread.
		if (!gotConfig && AppodealController.config != null) {
			gotConfig = true;
			ParseConfig config = AppodealController.config;
			shareGameTitle = config.Get<string> ("ShareGameTitle");
			Debug.Log ("PARSE ============= Updated ShareGameTitle to " + shareGameTitle);
			shareGamePicture = config.Get<string> ("ShareGamePicture");
			Debug.Log ("PARSE ============= Updated ShareGamePicture to " + shareGamePicture);
			shareGameMedia = config.Get<string> ("ShareGameMedia");
			Debug.Log ("PARSE ============= Updated ShareGameMedia to " + shareGameMedia);
			hoursToUnlockFBShare = config.Get<int> ("HoursToUnlockFBShare");
			Debug.Log ("PARSE ============= Updated HoursToUnlockFBShare to " + hoursToUnlockFBShare);
			shareAndroidLink = config.Get<string> ("ShareAndroidLink");
			Debug.Log ("PARSE ============= Updated ShareAndroidLink to " + shareAndroidLink);
		}
	}

	void OnGUI () {
		// Login/Share triggered by menu
		if (FB.IsInitialized && loginTrigger) {
			loginTrigger = false;
			currentResultFor = "Facebook Login";
			List<string> list = new List<string> ();
			list.Add ("public_profile");
			list.Add ("email");
			list.Add ("user_friends");
			FB.LogInWithReadPermissions (list, HandleResult);
		}
		if (FB.IsLoggedIn && shareGameTrigger) {
			shareGameTrigger = false;
			currentResultFor = "Facebook Share";
			// The configured link and picture strings are parsed as Uri here, so a malformed value
			// throws at share time.
			FB.FeedShare(string.Empty, new System.Uri(shareAndroidLink), shareGameTitle, string.Empty, string.Empty, new System.Uri(shareGamePicture), shareGameMedia, HandleShareResult);
		}

		if (FB.IsLoggedIn && validateSharedPostTrigger) {
			validateSharedPostTrigger = false;
			string postId = PlayerPrefs.GetString(KEY_PUBLIC_POST_ID);
			Dictionary<string, string> formData = new Dictionary<string, string>();
			// HandlePostInfo answers this query and updates the share screen.
			FB.API (postId + "?fields=privacy,is_hidden", HttpMethod.GET, HandlePostInfo, formData);
		}

		if (FB.IsLoggedIn && validateSharedPostInBackgroundTrigger) {
			validateSharedPostInBackgroundTrigger = false;
			string postId = PlayerPrefs.GetString(KEY_PUBLIC_POST_ID);
			Dictionary<string, string> formData = new Dictionary<string, string>();
			// Same query, but HandlePostInfoInBackground answers it and touches no share-screen
			// objects.
			FB.API (postId + "?fields=privacy,is_hidden", HttpMethod.GET, HandlePostInfoInBackground, formData);
		}
	}

	void FBInitComplete () {
		Debug.Log ("Facebook inited"); 
		ValidateSharedPostInBackground ();
	}

	void ShowRawResult (IResult result) {
		if (result == null || !string.IsNullOrEmpty (result.Error) || result.Cancelled) {
			Debug.Log ("FACEBOOK ============= Raw Result null or error");
			return;
		}
		Debug.Log ("FACEBOOK ============= Raw Result: " + result.RawResult);
	}

	void HandleShareResult (IShareResult result) {
		// A failed or cancelled share clears POST_SHARED, so interstitials are allowed again.
		if (result == null || !string.IsNullOrEmpty (result.Error) || result.Cancelled) {
			Debug.Log ("FACEBOOK ============= ValidateSharedPostInBackground null or error");
			GAController.ga.LogEvent ("Facebook", "Share Failed", "null or error", 0);
			POST_SHARED = false;
			return;
		}
		if (!string.IsNullOrEmpty (result.RawResult)) {
			Debug.Log ("FACEBOOK ============= Shared Post ID: " + result.ResultDictionary["postId"]);
			GAController.ga.LogEvent ("Facebook", "Share", (string)result.ResultDictionary["postId"], 1);
			Dictionary<string, string> formData = new Dictionary<string, string>();
			// The new post is checked at once, so the user learns whether the share counts.
			FB.API (result.ResultDictionary["postId"] + "?fields=privacy,is_hidden", HttpMethod.GET, HandlePostInfo, formData);
		} else {
			Debug.Log ("FACEBOOK ============= Raw Result: " + result.RawResult);
		}
	}

	void HandlePostInfoInBackground (IGraphResult result) {
		// Any failed lookup, such as a deleted post, clears POST_SHARED.
		if (result == null || !string.IsNullOrEmpty (result.Error) || result.Cancelled) {
			Debug.Log ("FACEBOOK ============= ValidateSharedPostInBackground null or error");
			POST_SHARED = false;
		} else {
			Debug.Log (result.RawResult);
			Dictionary<string,object> privacyData = result.ResultDictionary["privacy"] as Dictionary<string,object>;
			string privacyValue = (string) privacyData["value"];
			bool is_hidden = (bool) result.ResultDictionary["is_hidden"];
			// Only a post whose privacy value is EVERYONE and that is not hidden counts; a
			// friends-only post does not.
			if (privacyValue == "EVERYONE" && !is_hidden) {
				POST_SHARED = true;
			} else {
				POST_SHARED = false;
			}
		}

		// if post is no longer public. show dialog to ask for sharing again
		int wasPostPublic = PlayerPrefs.GetInt(KEY_PUBLIC_POST_SHARED);
		// The stored flag holds the previous result, so the dialog appears only when a post goes
		// from public to not public.
		if (!POST_SHARED && wasPostPublic == 1) {
			dialog.gameObject.SetActive(true);
			dialog.ShowFBShare();
		}
		// Saved after the comparison, so the next check compares against this result.
		PlayerPrefs.SetInt(KEY_PUBLIC_POST_SHARED, POST_SHARED ? 1 : 0);
	}

	void HandlePostInfo (IGraphResult result) {
		// Returns before the final save, so a null result leaves the stored flag as it was.
		if (result == null) {
			Debug.Log ("Null Share Response");
			sharePrivacyError.text = "Your post maybe deleted.\nPlease share again to remove ads.";
			sharePrivacyError.gameObject.SetActive(true);
			return;
		}
		if (!string.IsNullOrEmpty (result.Error)) {
			Debug.Log ("Share Error. Post maybe deleted.");
			sharePrivacyError.text = "Your post maybe deleted.\nPlease share again to remove ads.";
			sharePrivacyError.gameObject.SetActive(true);
		} else if (result.Cancelled) {
			Debug.Log ("Share Cancelled");
		} else if (!string.IsNullOrEmpty (result.RawResult)) {
			Debug.Log (result.RawResult);
			Dictionary<string,object> privacyData = result.ResultDictionary["privacy"] as Dictionary<string,object>;
			string privacyValue = (string) privacyData["value"];
			string privacyDescription = (string) privacyData["description"];
			bool is_hidden = (bool) result.ResultDictionary["is_hidden"];
			Debug.Log ("FACEBOOK ============= Get Post Privacy Value: " + privacyValue + " .Description: " + privacyDescription);
			// A non-public or hidden post shows the error and brings back the share button for
			// another try.
			if (privacyValue != "EVERYONE") {
				Debug.Log("FACEBOOK ============= Message: Your post is shared with privacy setting\n\"" + privacyDescription + "\"\nPlease try again and share in public.");
				sharePrivacyError.text = "Your post is shared with privacy setting\n\"" + privacyDescription + "\"\nPlease try again and share in public.";
				sharePrivacyError.gameObject.SetActive(true);
				shareButton.SetActive(true);
			} else if (is_hidden) {
				sharePrivacyError.text = "Your post is hidden.\nPlease try again and share in public.";
				sharePrivacyError.gameObject.SetActive(true);
				shareButton.SetActive(true);
			} else {
				sharePrivacyError.gameObject.SetActive(false);
				// Stores the ID from the response as the post to check again on later launches.
				PlayerPrefs.SetString(KEY_PUBLIC_POST_ID, result.ResultDictionary["id"] as string);
				sharePrivacySuccess.SetActive(true);
				shareButton.SetActive(false);
				POST_SHARED = true;
			}
		} else {
			Debug.Log("Share Empty Response");
			sharePrivacyError.text = "Your post maybe deleted.\nPlease share again to remove ads.";
			sharePrivacyError.gameObject.SetActive(true);
		}
		// The error, cancel and empty paths keep POST_SHARED as it was and save that value.
		PlayerPrefs.SetInt(KEY_PUBLIC_POST_SHARED, POST_SHARED ? 1 : 0);
	}

	void HandleResult (IResult result) {
		// Copied and reset first, so a later request is not labeled with this one's flow.
		string resultFor = currentResultFor;
		currentResultFor = "Default";
		if(result == null) {
			Debug.Log(resultFor + " Null Response");
		} else if (!string.IsNullOrEmpty(result.Error)) {
			Debug.Log(resultFor + " Error");
		} else if(result.Cancelled) {
			Debug.Log (resultFor + " Cancelled");
		} else if(!string.IsNullOrEmpty(result.RawResult)) {
			if (resultFor == "Facebook Login") {
				int savedEmail = PlayerPrefs.GetInt(KEY_SAVED_USER_EMAIL);
				// The email lookup runs only after the first successful login, and the flag is set
				// before the request, so a failed lookup is never retried.
				if (savedEmail == 0) {
					PlayerPrefs.SetInt(KEY_SAVED_USER_EMAIL, 1);
					FB.API ("/me?fields=email", HttpMethod.GET, graphResult => {
						if (!string.IsNullOrEmpty(graphResult.Error)) {
							Debug.Log ("Could not get email address");
							return;
						}
						string email = graphResult.ResultDictionary["email"] as string;
						Debug.Log("User Email: " + email);
						// Saves the email as a new Parse UserInfo object without waiting for the
						// save to finish.
						ParseObject userInfo = new ParseObject("UserInfo");
						userInfo["email"] = email;
						userInfo.SaveAsync();
					}, null);
				}
			}	
			Debug.Log (resultFor + " Successfully");
		} else {
			Debug.Log(resultFor + " Empty Response");
		}
	}
}
