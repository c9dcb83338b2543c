/*
 * Checks the end-of-round overlay in GameOver for each PlayerPrefs outcome and for its touch
 * buttons. The constructor builds the overlay with the named controls and hidden panels, so child
 * 17 exists as the loading screen. It also makes hidden dialogs, the three vehicles, and one
 * sprite button per tag, 2 apart on x, so a touch at a button's x reaches that button. Tests set
 * "Level", "GameOver" and the platform before any frame, then read dialogs, prefs, analytics
 * screens, ad requests and scene loads.
 */
using UnityEngine;
using Xunit;

namespace Tests {
	public class GameOverTests : SceneTest {
		/// <summary>
		/// Controls the overlay is expected to hide on a loss.
		/// </summary>
		static readonly string[] controls = { "Race", "Break", "Ship-Wheel-icon", "replayButton", "pauseButton", "TIME BAR-01", "CNThrowableTouchpad", "CNJoystick" };
		readonly GameOver overlay;

		/// <summary>The overlay with its controls and loading screen (child 17), its dialogs, the hidden vehicles and a button for each tag.</summary>
		public GameOverTests() {
			overlay = Make("GameOver").AddComponent<GameOver>();
			foreach (string control in controls) Make(control, overlay.transform);
			while (overlay.transform.childCount < 18) Make("panel", overlay.transform).SetActive(false);
			overlay.Camra = Make("camera").AddComponent<Camera>();
			overlay.Camra.transform.position = new Vector3(0, 0, -10);
			overlay.canvas = Make("Canvas").transform;
			overlay.crashedDialog = Hidden("crashed");
			overlay.timeUpDialog = Hidden("timeUp");
			overlay.vehicalDialog = Hidden("vehical");
			overlay.pakageDialog = Hidden("pakage");
			overlay.carCrash = Hidden("crashEffect");
			overlay.successDialog = Make("success").transform;
			for (int i = 0; i < 3; i++) Make("button", overlay.successDialog);
			overlay.successDialog.gameObject.SetActive(false);
			Make("slot", Make("GameOverAdd").transform).SetActive(false);
			foreach (string vehicle in new[] { "player", "forkLifter", "craneTruck" }) Make(vehicle);
			string[] tags = { "Replay", "Menu", "Next", "rateUs" };
			for (int i = 0; i < tags.Length; i++) {
				// Name and tag match, so tests find each button by its tag.
				GameObject button = Make(tags[i], null, tags[i]);
				button.transform.position = new Vector3(i * 2, 0, 0);
				button.AddComponent<SpriteRenderer>();
				Box(button);
			}
		}

		static Transform Hidden(string name) {
			GameObject o = Make(name);
			o.SetActive(false);
			return o.transform;
		}

		[Theory]
		[InlineData("TimeUp", "timeUp")]
		[InlineData("Crash", "crashed")]
		[InlineData("carcrash", "vehical")]
		[InlineData("pakage", "pakage")]
		public void LossHidesTheControlsAndVehiclesOnceAndShowsItsDialog(string outcome, string dialog) {
			PlayerPrefs.SetInt("Level", 3);
			PlayerPrefs.SetString("GameOver", outcome);
			Application.platform = RuntimePlatform.Android;
			Host.Frame(0.25f);
			// Two frames pass, yet only one screen and one interstitial request are expected, so
			// the loss is handled once.
			Host.Frame(0.25f);
			foreach (string control in controls) Assert.False(overlay.transform.FindChild(control).gameObject.activeSelf);
			Assert.False(overlay.canvas.gameObject.activeSelf);
			Assert.Null(GameObject.Find("player") ?? GameObject.Find("forkLifter") ?? GameObject.Find("craneTruck"));
			Assert.True(GameObject.Find("GameOverAdd").transform.GetChild(0).gameObject.activeSelf);
			Assert.NotNull(GameObject.Find(dialog));
			// The crash effect shows only for "carcrash" and "pakage".
			Assert.Equal(outcome == "carcrash" || outcome == "pakage", overlay.carCrash.gameObject.activeSelf);
			// The screen reads outcome, " = " and level, e.g. "TimeUp = 3".
			Assert.Equal(outcome + " = 3", GoogleAnalyticsV4.instance.screens[0]);
			Assert.Equal(1, AdMediator.interstitialRequests);
		}

		[Theory]
		[InlineData(4, 4, 0, 5, 1, 1)]
		[InlineData(2, 4, 0, 4, 1, 1)]
		[InlineData(20, 20, 2, 20, 0, 0)]
		public void WinUnlocksTheNextLevelAndCountsOnce(int level, int unlocked, int count, int unlockedAfter, int countAfter, int newCB) {
			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.SetInt("UnlockedLevel", unlocked);
			PlayerPrefs.SetInt("CBGameOver", count);
			PlayerPrefs.SetString("GameOver", "Win");
			// Off Android no ad is asked for.
			Application.platform = level == 20 ? RuntimePlatform.LinuxPlayer : RuntimePlatform.Android;
			Run(1);
			Assert.Equal(level == 20 ? 0 : 1, AdMediator.interstitialRequests);
			Assert.Equal(1, PlayerPrefs.GetInt("ACU"));
			Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedLevel"));
			Assert.Equal(countAfter, PlayerPrefs.GetInt("CBGameOver"));
			Assert.Equal(newCB, PlayerPrefs.GetInt("NewCB"));
			Assert.True(overlay.successDialog.gameObject.activeSelf);
			Assert.Equal(level != 20, overlay.successDialog.GetChild(2).gameObject.activeSelf);
			Assert.Null(GameObject.Find("player"));
			Assert.False(overlay.canvas.gameObject.activeSelf);
		}

		static void Touch(GameObject button, TouchPhase phase) {
			// The touch lands at the button's x and y 0, where only that button lies.
			Host.SetTouches(new Touch { position = new Vector2(button.transform.position.x, 0), phase = phase });
			Host.Frame(0.25f);
		}

		[Theory]
		[InlineData("Replay", "Level3", 3)]
		[InlineData("Menu", "Main", 3)]
		[InlineData("Next", "Level4", 4)]
		public void ButtonDimsWhilePressedAndLoadsItsSceneAfterFiveSeconds(string tag, string scene, int level) {
			Application.loadedLevelName = "Level3";
			PlayerPrefs.SetInt("Level", 3);
			GameObject button = GameObject.Find(tag);
			Touch(button, TouchPhase.Began);
			// Pressed buttons dim to alpha 0.3 and return to 1 on release. The loading screen then
			// shows, "Next" raises Level from 3 to 4, and the scene loads only after 5 seconds.
			Assert.Equal(0.3f, button.GetComponent<SpriteRenderer>().color.a);
			Touch(button, TouchPhase.Ended);
			Assert.Equal(1f, button.GetComponent<SpriteRenderer>().color.a);
			Assert.True(overlay.transform.GetChild(17).gameObject.activeSelf);
			Assert.Equal(level, PlayerPrefs.GetInt("Level"));
			Assert.False(Application.isLoadingLevel);
			Run(5);
			Assert.True(Application.isLoadingLevel);
			Assert.Equal(scene, Application.loadedLevelName);
		}

		[Fact]
		public void RateUsOpensTheStorePage() {
			// "rateUs" opens the store page with no loading screen.
			Touch(GameObject.Find("rateUs"), TouchPhase.Ended);
			Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
			Assert.False(overlay.transform.GetChild(17).gameObject.activeSelf);
		}
	}
}
