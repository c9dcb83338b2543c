using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	/// <summary>Each test starts on an empty scene with no stored preferences, and builds the objects its scripts look up.</summary>
	public abstract class SceneTest : IDisposable {
		protected SceneTest() {
			Host.Reset();
			PlayerPrefs.DeleteAll();
			GoogleAnalyticsV4.instance.screens.Clear();
			AdMediator.interstitialRequests = 0;
		}

		public void Dispose() { Host.Reset(); }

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

		/// <summary>Frames of a quarter second for the given time.</summary>
		protected static void Run(float seconds) {
			for (float t = 0; t < seconds - 0.001f; t += 0.25f) Host.Frame(0.25f);
		}
	}
}
