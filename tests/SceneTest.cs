using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	/// <summary>Each test starts on an empty scene with no stored preferences, and builds the objects its scripts look up.</summary>
	public abstract class SceneTest {
		protected SceneTest() {
			Host.Reset();
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = "";
			GoogleAnalyticsV4.instance.screens.Clear();
			AdMediator.interstitialRequests = 0;
		}

		protected static GameObject Make(string name, Transform parent = null, string tag = "Untagged") {
			GameObject o = new GameObject(name);
			o.tag = tag;
			o.transform.parent = parent;
			return o;
		}

		protected static BoxCollider Box(GameObject o, float size = 1, bool trigger = false) {
			BoxCollider box = o.AddComponent<BoxCollider>();
			box.size = new Vector3(size, size, size);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>The level's objectives and their arrow, the forklift and the truck it rides, and their cameras, hidden.</summary>
		protected static Objectives Objectives(params Transform[] goals) {
			Objectives level = Make("levelObjects").AddComponent<Objectives>();
			level.objectives = goals;
			level.arrow = Make("arrow").transform;
			level.arrow.gameObject.AddComponent<arrow>().goal = goals[0];
			level.lifter = Make("lifter").transform;
			for (int i = 0; i < 3; i++) Make("seat", level.lifter).transform.position = new Vector3(5, i, 0);
			level.lifter.GetChild(2).localScale = new Vector3(2, 2, 2);
			level.truck = Make("truck").transform;
			Make("seat", level.truck).transform.position = new Vector3(-5, 1, 0);
			level.lifterCam = Make("LifterCam").transform;
			level.truckCam = Make("Truck Camera").transform;
			level.lifterCam.gameObject.SetActive(false);
			level.truckCam.gameObject.SetActive(false);
			return level;
		}

		/// <summary>Frames of a quarter second for the given time.</summary>
		protected static void Run(float seconds) {
			for (float t = 0; t < seconds - 0.001f; t += 0.25f) Host.Frame(0.25f);
		}

		/// <summary>Frames of a quarter second until the condition holds, for at most a minute.</summary>
		protected static void RunUntil(Func<bool> condition) {
			for (int i = 0; i < 240 && !condition(); i++) Host.Frame(0.25f);
			Assert.True(condition());
		}
	}
}
