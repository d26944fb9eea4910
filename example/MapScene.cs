// The map scene "Level": the camera rig that scrolls, the sixteen stones, the level groups' lock,
// the butterfly and its dialog, the services and the scenery.
using UnityEngine;
using static Make;

public static class MapScene {
	/// <summary>
	/// Entry i is the scene for the stone with level index i: six stones open Scene 1, three each
	/// open Scenes 3, 4 and 5, and one opens Scene 6.
	/// </summary>
	static string[] stoneScenes = { "Scene 1", "Scene 1", "Scene 1", "Scene 1", "Scene 1", "Scene 1", "Scene 3", "Scene 3", "Scene 3", "Scene 4", "Scene 4", "Scene 4", "Scene 5", "Scene 5", "Scene 5", "Scene 6" };

	public static void Build () {
		// The map camera has a body with drag 3 and a FloatingScene. Setting minY and maxY both to
		// 0 gives it a zero-width range.
		GameObject map = Obj ("Map", null, 0, 0, -10);
		map.Add<Camera> ();
		map.Body (0, 3);
		FloatingScene floating = map.Add<FloatingScene> ();
		floating.minY = 0;
		floating.maxY = 0;
		floating.speedMultiplier = 60;
		floating.alignSpeedMultiplier = 4;

		// Template i shows i + 1 stars at x = j * 0.3 - i * 0.15, which centres them. For three
		// stars (i = 2), x is -0.3, 0 and 0.3.
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			stars[i] = Obj ((i + 1) + (i == 0 ? " Star" : " Stars"));
			for (int j = 0; j <= i; j++) {
				Obj ("Star", stars[i], j * 0.3f - i * 0.15f, 0).Sprite (0.3f, 0.3f);
			}
			Prefab (stars[i]);
		}
		for (int i = 0; i < 16; i++) {
			// The stones zigzag across x -1.2, 0 and 1.2 and rise 1.5 per stone, from y -4 for
			// stone 1 to y 18.5 for stone 16.
			GameObject s = Obj ("Stone " + (i + 1), null, (i % 3 - 1) * 1.2f, -4 + 1.5f * i);
			s.Sprite ();
			s.Box ();
			Stone stone = s.Add<Stone> ();
			stone.levelIndex = i;
			stone.scene = stoneScenes[i];
			stone.starObject = stars;
		}

		GameObject lockObject = Obj ("Locked", null, 0, 5);
		Locked locked = lockObject.Add<Locked> ();
		locked.sequence = new int[] { 6, 3, 3, 3, 1, 3 };
		// Entry k of y goes with entry k of sequence.
		locked.y = new float[] { 5, 11, 17, 23, 26, 26 };
		locked.touch = floating;
		locked.testI = -1;
		locked.finishAll = Text ("Finish All", lockObject, 0, 0, "Finish the levels below to go on").gameObject;
		locked.unlockIn = Text ("Unlock In", lockObject, 0, 0, "Next levels unlock in").gameObject;
		// The timer text is a child of Unlock In, half a unit below it.
		locked.timer = Text ("Timer", locked.unlockIn, 0, -0.5f);
		locked.moreLevels = Text ("More Levels", lockObject, 0, 0, "More levels coming soon").gameObject.Off ();

		// Each object gets a box so that a tap can reach it through Host.Under.
		Obj ("Reset Stars", null, -2.4f, -4.6f).Add<ResetAchievement> ().gameObject.Box ();
		Obj ("Reset Timers", null, 2.4f, -4.6f).Add<ResetTimer> ().gameObject.Box ();

		GameObject dialogObject = Obj ("Dialog", null, 0, 0, -5);
		MainDialog dialog = dialogObject.Add<MainDialog> ();
		dialog.floatingScene = floating;
		dialog.locked = locked;
		dialog.storeLink = "https://example.com/store";
		dialog.fanpageLink = "https://example.com/fanpage";

		// Every menu is built inactive. The whole dialog is switched off after all its children
		// are built, so its own active state gates the menus below it.
		dialog.menuMain = Obj ("Menu Main", dialogObject).Off ();
		// The id is the button's only distinction for the dialog. The three Back buttons share 6
		// and both Close buttons share 1, and Host.Find picks the active one by name.
		Button ("Rate", dialog.menuMain, 0, 3, 2, dialog);
		Button ("Remove Ads", dialog.menuMain, 0, 2, 3, dialog);
		Button ("Unlock All", dialog.menuMain, 0, 1, 5, dialog);
		Button ("Unlock And Remove Ads", dialog.menuMain, 0, 0, 9, dialog);
		Button ("FB Share", dialog.menuMain, 0, -1, 4, dialog);
		Button ("Refund", dialog.menuMain, 0, -2, 10, dialog);
		Button ("Close", dialog.menuMain, 2, 4, 1, dialog);
		dialog.priceRemoveAds = Text ("Price Remove Ads", dialog.menuMain, 1.5f, 2);
		dialog.priceUnlockAllLevels = Text ("Price Unlock All", dialog.menuMain, 1.5f, 1);
		dialog.priceUnlockAllLevelsRemoveAds = Text ("Price Unlock And Remove Ads", dialog.menuMain, 1.5f, 0);

		dialog.menuRate = Obj ("Menu Rate", dialogObject).Off ();
		GameObject starsObject = Obj ("Stars", dialog.menuRate, 0, 0);
		starsObject.Box (5, 1);
		dialog.starRating = starsObject.Add<StarRating> ();
		dialog.starRating.checkedColor = Rgb (1, 0.85f, 0);
		dialog.starRating.uncheckedColor = Rgb (0.5f, 0.5f, 0.5f);
		for (int i = 0; i < 5; i++) {
			Obj ("Star " + (i + 1), starsObject, i - 2, 0).Sprite ();
		}
		dialog.starRatingWarning = Text ("Rating Warning", dialog.menuRate, 0, -1, "Please choose your stars").gameObject.Off ();
		Button ("Submit", dialog.menuRate, 0, -2, 8, dialog);
		Button ("Back", dialog.menuRate, -2, 4, 6, dialog);

		dialog.menuFBShare = Obj ("Menu FB Share", dialogObject).Off ();
		// The Share button object is kept so that the Facebook controller below can reach it.
		dialog.shareButton = Button ("Share", dialog.menuFBShare, 0, 0, 7, dialog);
		dialog.sharePrivacyError = Text ("Share Error", dialog.menuFBShare, 0, -1).gameObject.Off ();
		dialog.sharePrivacySuccess = Text ("Share Success", dialog.menuFBShare, 0, -1, "Thank you for sharing! Ads are removed.").gameObject.Off ();
		Button ("Back", dialog.menuFBShare, -2, 4, 6, dialog);

		dialog.menuFBShareWaiting = Obj ("Menu FB Share Waiting", dialogObject).Off ();
		// The countdown text holds a CountDownTime bound to the dialog.
		Text ("Countdown", dialog.menuFBShareWaiting, 0, 0).gameObject.Add<CountDownTime> ().dialog = dialog;
		Button ("Back", dialog.menuFBShareWaiting, -2, 4, 6, dialog);

		dialog.menuFreeToPlay = Obj ("Menu Free To Play", dialogObject).Off ();
		Text ("Free To Play Notice", dialog.menuFreeToPlay, 0, 1, "This game is free to play, with ads");
		Button ("Close", dialog.menuFreeToPlay, 2, 4, 1, dialog);
		dialogObject.Off ();

		// The Facebook controller and the dialog hold references to each other, and the controller
		// also gets the share error text and the success and button objects.
		FacebookController fb = Obj ("Facebook").Add<FacebookController> ();
		fb.dialog = dialog;
		fb.sharePrivacyError = dialog.sharePrivacyError.GetComponent<TextMesh> ();
		fb.sharePrivacySuccess = dialog.sharePrivacySuccess;
		fb.shareButton = dialog.shareButton;
		dialog.fb = fb;

		// At z -1 the butterfly is nearer the camera than the stones at 0, so Host.Under gives it
		// taps where they overlap.
		GameObject butterfly = Obj ("Butterfly", null, 1.5f, -2, -1);
		butterfly.Sprite ();
		butterfly.Box ();
		butterfly.Body ();
		Butterfly b = butterfly.Add<Butterfly> ();
		b.cam = map.transform;
		b.dialog = dialog;

		GROWController store = Obj ("Store").Add<GROWController> ();
		store.dialog = dialog;
		store.locked = locked;
		// The map gets the same analytics and screen log as the game scenes, under the name "Map".
		Services ("Map");
		Obj ("GROW").Add<GROWInitialize> ();

		FarObject hills = Obj ("Far Hills", null, 0, 2, 5).Add<FarObject> ();
		hills.cam = map;
		hills.distance = 0.5f;

		GameObject firefly = Obj ("Firefly");
		firefly.Sprite (0.1f, 0.1f);
		firefly.Add<Animator> ();
		firefly.Body (0, 1);
		firefly.Add<Firefly> ().forceMultiplier = 30;
		GameObject fireflies = Obj ("Fireflies", null, 0, 0, 1);
		// The firefly area is a 5 by 8 trigger box that spawns from the firefly prefab, with
		// number set to 5.
		fireflies.Box (5, 8, true);
		Fireflies f = fireflies.Add<Fireflies> ();
		f.firefly = Prefab (firefly);
		f.number = 5;

		GameObject leaf = Obj ("Leaf");
		leaf.Sprite (0.2f, 0.2f);
		leaf.Body ();
		leaf.Add<ConstantForce2D> ();
		// Each spawned leaf removes itself after 6.
		leaf.Add<AutoDestroy> ().timer = 6;
		GameObject leaves = Obj ("Leaves", null, 0, 4, 1);
		leaves.Box (6, 2, true);
		LeafGenerator generator = leaves.Add<LeafGenerator> ();
		generator.LeafEffect = Prefab (leaf);
		generator.spawnRate = 0.5f;

		GameObject cloud = Obj ("Cloud", null, -1.5f, 3, 4);
		cloud.Add<Animator> ();
		cloud.Add<SpiningCloud> ().speed = 0.5f;
	}

	/// <summary>
	/// The box and the sprite share one 2 by 0.8 size, and a child text shows the button's name.
	/// The object is returned so that a caller can store it, as Share does.
	/// </summary>
	static GameObject Button (string name, GameObject menu, float x, float y, int id, MainDialog dialog) {
		GameObject g = Obj (name, menu, x, y);
		g.Box (2, 0.8f);
		DialogButton button = g.Add<DialogButton> ();
		button.eventId = id;
		button.dialog = dialog;
		button.render = g.Sprite (2, 0.8f);
		Text (name + " Label", g, 0, 0, name);
		return g;
	}

	/// <summary>
	/// The analytics object and the screen log that every scene holds.
	/// </summary>
	public static void Services (string screen) {
		// gaField points to a GoogleAnalyticsV3 component on the same Analytics object.
		GameObject analytics = Obj ("Analytics");
		GAController ga = analytics.Add<GAController> ();
		ga.gaField = analytics.Add<GoogleAnalyticsV3> ();
		Obj ("Screen Log").Add<LogScreen> ().screenName = screen;
	}
}
