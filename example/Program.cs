// The example: does the engine's part with the Unity stand-in and plays the game's own scripts.
// Scenes are not written, so each one is built here with only the objects its scripts look up.
using System;
using System.Linq;
using UnityEngine;

static class Program {
	/// <summary>
	/// The constructor registers the object with the host, and the parent is set before the
	/// position, so x, y and z are world coordinates: an icon made at x 2 under the row at x -1.9
	/// gets localPosition x 3.9.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The box stays centred on the object and size is its full extent, so size 1 spans 0.5 either
	/// side.
	/// </summary>
	static BoxCollider Box(GameObject o, float x, float y, float z, bool trigger = false) {
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Run(5) is 20 frames of 0.25 s; the 0.001 margin keeps a total that lands just under seconds
	/// from adding a frame.
	/// </summary>
	static void Run(float seconds) {
		for (float t = 0; t < seconds - 0.001f; t += 0.25f) Host.Frame(0.25f);
	}

	/// <summary>
	/// Host.Reset between the scenes clears only the host's scene, time and input, so what the menu
	/// stored in PlayerPrefs is still there for the round and the final report.
	/// </summary>
	static void Main() {
		PlayLevelSelect();
		PlayRound();
		Console.WriteLine("== At the end");
		Console.WriteLine("Level " + PlayerPrefs.GetInt("Level") + ", UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel"));
		Console.WriteLine("Analytics screens: " + string.Join(", ", GoogleAnalyticsV4.instance.screens.Distinct()));
		Console.WriteLine("Scene asked for: " + Application.loadedLevelName);
	}

	static void PlayLevelSelect() {
		Application.loadedLevelName = "LevelSelection";
		Console.WriteLine("== " + Application.loadedLevelName + " (first run)");
		Make("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera>();
		LevelSelection menu = Make("menu").AddComponent<LevelSelection>();
		menu.levels = Make("levels", null, -1.9f).transform;
		menu.Levels = new GameObject[5];
		// Icons land at world x 0, 2, 4, 6 and 8, so the 1-wide boxes leave gaps and a ray at one
		// icon's x hits no other.
		for (int i = 0; i < menu.Levels.Length; i++) {
			menu.Levels[i] = Make("level" + (i + 1), menu.levels, i * 2);
			Box(menu.Levels[i], 1, 1, 1);
			Make("icon", menu.Levels[i].transform).AddComponent<Animation>();
		}
		menu.leftButton = menu.rightButton = menu.backButton = menu.nextButton = menu.lockDialogOkButton = Make("buttons", null, 0, 5);
		menu.loading = Make("loading");
		menu.loading.SetActive(false);
		Host.Frame(0.25f);

		// GetInt gives 0 for a key never set, so Levels[unlocked - 1] needs UnlockedLevel to be 1
		// to 5 by now.
		int unlocked = PlayerPrefs.GetInt("UnlockedLevel");
		Console.WriteLine("Unlocked levels: " + unlocked + "; icons playing: "
			+ string.Join(", ", menu.Levels.Where(l => l.transform.GetChild(0).animation.isPlaying).Select(l => l.name)));
		GameObject icon = menu.Levels[unlocked - 1];
		Console.WriteLine("Mouse click on " + icon.name);
		// Down and up together make both mouse tests true in one frame; for level1 at (0, 0, 0)
		// the ray from the camera starts at (0, 0, -10) and meets its box after 9.5.
		Host.SetMouse(icon.transform.position, true, true);
		Host.Frame(0.25f);
		Console.WriteLine("Level " + PlayerPrefs.GetInt("Level") + ", loading screen shown: " + menu.loading.activeSelf);
		Run(5);
		Console.WriteLine("After 5 s the scene asked for: " + Application.loadedLevelName);
	}

	static void PlayRound() {
		// Reset leaves PlayerPrefs and Application.loadedLevelName alone, so the next line names
		// the scene the menu asked for.
		Host.Reset();
		Console.WriteLine("== " + Application.loadedLevelName);
		// The round-end overlay, its touch camera and the objects it hides.
		GameOver overlay = Make("GameOver").AddComponent<GameOver>();
		foreach (string control in new[] { "Race", "Break", "Ship-Wheel-icon", "replayButton", "pauseButton", "TIME BAR-01", "CNThrowableTouchpad", "CNJoystick" })
			Make(control, overlay.transform);
		while (overlay.transform.childCount < 18) Make("panel", overlay.transform);
		// 8 controls and 10 panels make 18 children, so index 17, the last panel, exists and
		// serves as the loading screen.
		GameObject loading = overlay.transform.GetChild(17).gameObject;
		loading.SetActive(false);
		// At x 100 the touch camera lines up with the dialog's buttons, clear of the ground, which
		// spans x -50 to 50.
		overlay.Camra = Make("uiCamera", null, 100, 0, -10).AddComponent<Camera>();
		overlay.canvas = Make("Canvas").transform;
		overlay.successDialog = Make("successDialog", null, 100).transform;
		for (int i = 0; i < 3; i++) Make("button", overlay.successDialog, 100, i * 2);
		GameObject next = overlay.successDialog.GetChild(2).gameObject;
		next.tag = "Next";
		next.AddComponent<SpriteRenderer>();
		Box(next, 1, 1, 1);
		overlay.successDialog.gameObject.SetActive(false);
		Make("slot", Make("GameOverAdd").transform).SetActive(false);

		// The ship, the ground, a package, and the crane truck with its hook above it.
		Transform player = Make("player").transform;
		for (int i = 0; i < 3; i++) Make("deck", player, 0, 0, 30);
		Make("forkLifter");
		// The ground's top is at y 0 and the package's box spans y 1 to 3, so they start apart and
		// no collision is sent.
		Box(Make("ground", null, 0, -1), 100, 2, 100);
		GameObject package = Make("package", null, 0, 2, 4.6f, "pakage");
		Box(package, 2, 2, 2);
		package.AddComponent<Rigidbody>();
		package.AddComponent<Animation>();
		Box(Make("body", package.transform, 0, 2, 4.6f), 1, 1, 1);
		GameObject truck = Make("craneTruck");
		Transform crane = Make("crane", truck.transform, 0, 10).transform;
		GameObject craneCamera = Make("Truck Camera", null, 0, 12, -10);
		craneCamera.AddComponent<DW_GameCamera>();
		HookModified hook = Make("hook", crane).AddComponent<HookModified>();
		// With the crane at (0, 10, 0) this puts the hook near (0.01, 9.63, 4.64), above the
		// package at (0, 2, 4.6).
		hook.transform.localPosition = new Vector3(0.01352432f, -0.369123f, 4.64408f);
		hook.gameObject.AddComponent<AudioSource>();
		// A trigger box makes the host send OnTrigger messages with the other collider instead of
		// OnCollision ones.
		Box(hook.gameObject, 2, 2, 2, true);
		hook.craneCamera = craneCamera.transform;
		hook.tragetOld = truck.transform;
		hook.hookDisable = new[] { Make("hookControls").transform };
		hook.hook = Make("hookButton").AddComponent<UnityEngine.UI.Button>();

		// The loading zone on the ship, the level's objectives and their arrow.
		GameObject zone = Make("zone", Make("zones", Make("Destinations").transform).transform, 0, 0, 30);
		Box(zone, 4, 4, 4, true);
		carTrigger loader = zone.AddComponent<carTrigger>();
		loader.triggerFor = package.transform;
		loader.player = player;
		Objectives objectives = Make("levelObjects").AddComponent<Objectives>();
		hook.levelObj = objectives.transform;
		objectives.objectives = new[] { zone.transform };
		objectives.truckCam = craneCamera.transform;
		objectives.lifterCam = Make("LifterCam").transform;
		objectives.lifterCam.gameObject.SetActive(false);
		objectives.truck = truck.transform;
		objectives.lifter = Make("lifter").transform;
		Make("arrowSeat", truck.transform, 0, 4);
		objectives.arrow = Make("arrow").transform;
		objectives.arrow.gameObject.AddComponent<arrow>().goal = package.transform;

		Host.Frame(0.25f);
		Console.WriteLine("Hook at " + hook.transform.position + " above " + package.name + " at " + package.transform.position
			+ "; its animation " + (package.GetComponent<Animation>().enabled ? "on" : "off") + "; arrow points at " + objectives.arrow.GetComponent<arrow>().goal.name);
		hook.CarryObject();
		Console.WriteLine("CarryObject: hook controls shown: " + hook.hookDisable[0].gameObject.activeSelf + ", crane camera on " + craneCamera.GetComponent<DW_GameCamera>().Target.name);
		while (hook.GetComponent<FixedJoint>() == null) Host.Frame(0.25f);
		Console.WriteLine("At " + Time.time + " s the hook at " + hook.transform.position + " grabs " + hook.GetComponent<FixedJoint>().connectedBody.name
			+ " (layer " + package.layer + ", mass " + package.rigidbody.mass + "); arrow points at " + objectives.arrow.GetComponent<arrow>().goal.name);
		while (!hook.hookDisable[0].gameObject.activeSelf) Host.Frame(0.25f);
		Console.WriteLine("At " + Time.time + " s the hook is back at " + hook.transform.position + ", hook button enabled: " + hook.hook.enabled);

		// The engine's part: the joint carries the package over the ship and into the loading zone.
		package.transform.position = zone.transform.position;
		Console.WriteLine("Package set down in the loading zone at " + zone.transform.position);
		// This frame's contact check finds the package's box overlapping the zone's trigger and
		// sends OnTriggerEnter to scripts on both.
		Host.Frame(0.25f);
		while (PlayerPrefs.GetString("GameOver") != "Win") Host.Frame(0.25f);
		Console.WriteLine("At " + Time.time + " s the package is loaded (on " + package.transform.parent.name + ") and the round is won");
		Host.Frame(0.25f);
		Console.WriteLine("Success dialog shown: " + overlay.successDialog.gameObject.activeSelf + "; UnlockedLevel " + PlayerPrefs.GetInt("UnlockedLevel")
			+ "; player shown: " + player.gameObject.activeSelf);

		Console.WriteLine("Touch on " + next.tag);
		// ScreenPointToRay adds the point to the touch camera at (100, 0, -10), so the ray starts
		// at (100, 4, -10) and meets the Next button's box at (100, 4, 0) after 9.5.
		Vector2 onNext = new Vector2(0, next.transform.position.y);
		// Frame empties the touches when it ends, so Began and Ended need a frame each.
		Host.SetTouches(new Touch { position = onNext, phase = TouchPhase.Began });
		Host.Frame(0.25f);
		Host.SetTouches(new Touch { position = onNext, phase = TouchPhase.Ended });
		Host.Frame(0.25f);
		Console.WriteLine("Loading screen shown: " + loading.activeSelf + ", Level " + PlayerPrefs.GetInt("Level"));
		Run(5);
		Console.WriteLine("After 5 s the scene asked for: " + Application.loadedLevelName);
	}
}
