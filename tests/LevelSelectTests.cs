/*
 * Tests LevelSelection's menu (unlocks, clicks, the lock dialog, back and Escape, strip scrolling)
 * and the layout of NewLevelSelection's ring. The constructor places a camera at z -10 and six
 * level icons 2 apart on a strip starting at x -1.9, with the buttons on a row at y 4. Click puts
 * the mouse on an object and steps a frame. Every load is expected 5 seconds after the choice,
 * with the loading object shown meanwhile.
 */
using UnityEngine;
using Xunit;

namespace Tests {
	public class LevelSelectTests : SceneTest {
		readonly LevelSelection menu;

		/// <summary>The level-select scene: a camera, a strip of six level icons and the buttons, each clickable.</summary>
		public LevelSelectTests() {
			Application.loadedLevelName = "LevelSelect";
			Make("Main Camera", null, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
			menu = Make("menu").AddComponent<LevelSelection>();
			menu.levels = Make("levels").transform;
			menu.levels.localPosition = new Vector3(-1.9f, 0, 0);
			// Each level gets an icon child with an Animation, which plays when the level is
			// unlocked.
			menu.Levels = new GameObject[6];
			for (int i = 0; i < 6; i++) {
				menu.Levels[i] = Button("level" + (i + 1), i * 2, 0, menu.levels);
				Make("icon", menu.Levels[i].transform).AddComponent<Animation>();
			}
			menu.leftButton = Button("left", 0, 4);
			menu.rightButton = Button("right", 2, 4);
			menu.backButton = Button("back", 4, 4);
			menu.nextButton = Button("next", 6, 4);
			menu.lockDialog = Make("lockDialog");
			menu.lockDialog.AddComponent<Animation>();
			menu.lockDialog.SetActive(false);
			menu.lockDialogOkButton = Button("ok", 8, 4);
			menu.RaceLeftText = Make("raceLeft").AddComponent<TextMesh>();
			for (int i = 0; i < 3; i++) Make("star", menu.RaceLeftText.transform).AddComponent<SpriteRenderer>();
			menu.loading = Make("loading");
			menu.loading.SetActive(false);
		}

		static GameObject Button(string name, float x, float y, Transform parent = null) {
			GameObject o = Make(name, parent);
			o.transform.position = new Vector3(x, y, 0);
			Box(o);
			return o;
		}

		static void Click(GameObject button) {
			Host.SetMouse(button.transform.position, true, true);
			Host.Frame(0.25f);
		}

		[Fact]
		public void FirstRunUnlocksFourLevelsAndPlaysTheirIcons() {
			Host.Frame(0.25f);
			// A first run stores 4 unlocked levels and plays only the first four icons.
			Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
			for (int i = 0; i < 6; i++) Assert.Equal(i < 4, menu.Levels[i].transform.GetChild(0).animation.isPlaying);
			Assert.Equal(new[] { "LevelSelect" }, GoogleAnalyticsV4.instance.screens);
		}
	
		[Fact]
		public void ClickOnAnUnlockedLevelLoadsItAfterFiveSeconds() {
			Host.Frame(0.25f);
			// Index 2 is level 3.
			Click(menu.Levels[2]);
			Assert.Equal(3, PlayerPrefs.GetInt("Level"));
			Assert.True(menu.loading.activeSelf);
			// Nothing loads at 4.5 seconds, and Level3 has loaded at 5.
			Run(4.5f);
			Assert.False(Application.isLoadingLevel);
			Run(0.5f);
			Assert.Equal("Level3", Application.loadedLevelName);
		}

		[Fact]
		public void LockedLevelOpensTheLockDialogWhichOkClosesAndNextReopens() {
			Host.Frame(0.25f);
			// Index 4 is level 5, above the four unlocked, so the lock dialog opens with its
			// animation.
			Click(menu.Levels[4]);
			Assert.True(menu.lockDialog.activeSelf);
			Assert.True(menu.lockDialog.GetComponent<Animation>().isPlaying);
			Click(menu.lockDialogOkButton);
			Assert.False(menu.lockDialog.activeSelf);
			// Next reuses the locked choice, reopens the dialog and loads nothing even after 6
			// seconds.
			Click(menu.nextButton);
			Assert.True(menu.lockDialog.activeSelf);
			Run(6);
			Assert.False(Application.isLoadingLevel);
		}

		[Fact]
		public void NextPlaysTheLastPickedLevel() {
			Host.Frame(0.25f);
			// With nothing picked, Next plays Level1.
			Click(menu.nextButton);
			Assert.True(menu.loading.activeSelf);
			Run(5);
			Assert.Equal("Level1", Application.loadedLevelName);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void BackButtonAndEscapeGoToMainAfterFiveSeconds(bool escape) {
			Host.Frame(0.25f);
			// Escape and the back button are expected to behave the same way.
			if (escape) Host.SetKey(KeyCode.Escape, true); else Click(menu.backButton);
			Host.Frame(0.25f);
			Assert.True(menu.loading.activeSelf);
			Assert.False(Application.isLoadingLevel);
			Run(5);
			Assert.Equal("Main", Application.loadedLevelName);
		}

		[Fact]
		public void StripMovesByTheStoredSpeedAndIsHeldBetweenItsEnds() {
			Host.Frame(0.25f);
			PlayerPrefs.SetFloat("xaxis", -0.5f);
			// Two frames at an xaxis of -0.5 move the strip from -1.9 to -2.9, 1.0 in all.
			Host.Frame(0.25f);
			Host.Frame(0.25f);
			Assert.Equal(-2.9f, menu.levels.localPosition.x, 3);
			PlayerPrefs.SetFloat("xaxis", 0);
			// The strip is clamped: -200 comes back to -111.2, and 5 comes back to -1.9, its
			// start.
			menu.levels.localPosition = new Vector3(-200, 0, 0);
			Host.Frame(0.25f);
			Assert.Equal(-111.2f, menu.levels.localPosition.x, 3);
			menu.levels.localPosition = new Vector3(5, 0, 0);
			Host.Frame(0.25f);
			Assert.Equal(-1.9f, menu.levels.localPosition.x, 3);
		}

		[Fact]
		public void RingLaysTheIconsOnItsCircleFacingTheCameraAndTurns() {
			NewLevelSelection ring = Make("ring").AddComponent<NewLevelSelection>();
			ring.levels = Make("icons").transform;
			for (int i = 0; i < 5; i++) Make("icon", ring.levels);
			ring.radius = 10;
			ring.camera = Make("camera").transform;
			ring.camera.position = new Vector3(0, 0, -30);
			Host.Frame(0.25f);
			for (int i = 0; i < 5; i++) {
				Transform icon = ring.levels.GetChild(i);
				// Icon i sits at 288 - 72i degrees on a circle of radius 10: i = 1 at 216 degrees
				// gives x = 10 sin 216° ≈ -5.88.
				float angle = (288 - 72 * i) * Mathf.Deg2Rad;
				Assert.Equal(10 * Mathf.Sin(angle), icon.position.x, 3);
				Assert.Equal(10 * Mathf.Cos(angle), icon.position.z, 3);
				Vector3 toCamera = ring.camera.position - icon.position;
				// The yaw pointing from the camera toward the icon. The next line compares the
				// icon's yaw to it, wrapped to -180 to 180.
				float away = (float)System.Math.Atan2(-toCamera.x, -toCamera.z) * Mathf.Rad2Deg;
				Assert.Equal(0, ((icon.eulerAngles.y - away) % 360 + 540) % 360 - 180, 2);
			}
			// Two frames at an xaxis of 30 turn the ring to 60 degrees.
			PlayerPrefs.SetFloat("xaxis", 30);
			Host.Frame(0.25f);
			Host.Frame(0.25f);
			Assert.Equal(60, ring.transform.eulerAngles.y, 3);
		}
	}
}
