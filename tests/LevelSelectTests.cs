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
			Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
			for (int i = 0; i < 6; i++) Assert.Equal(i < 4, menu.Levels[i].transform.GetChild(0).animation.isPlaying);
			Assert.Equal(new[] { "LevelSelect" }, GoogleAnalyticsV4.instance.screens);
		}
	}
}
