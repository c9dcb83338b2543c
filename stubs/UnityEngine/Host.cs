// The host's side of the Unity stand-in: what the engine itself does around the game's scripts.
// Its public members are called by the example and the tests, never by the scripts: one frame of
// play (Start, contacts, Update, invokes, coroutines, LateUpdate), clearing the scene, and feeding
// touches, the mouse and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; public int frame; }
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static double now;
		static int frame;
		// Waits end at the first frame whose time reaches them, allowing for float rounding.
		const double Early = 1e-4;

		/// <summary>Runs one frame of the given length.</summary>
		public static void Frame(float seconds) {
			frame++;
			now += seconds;
			Time.deltaTime = seconds;
			foreach (MonoBehaviour b in Running())
				if (!b.started && IsRunning(b)) { b.started = true; Send(b, "Start"); }
			Contacts();
			Each("Update");
			foreach (Invocation i in invokes.ToArray())
				if (invokes.Contains(i) && now + Early >= i.due) { invokes.Remove(i); Send(i.owner, i.method); }
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.frame < frame && now + Early >= r.due) Step(r);
			Each("LateUpdate");
			Input.touches = new Touch[0];
			Input.mouseDown = Input.mouseUp = false;
		}

		/// <summary>Clears the scene, coroutines, invokes, contacts, input and time, between scenes and tests.</summary>
		public static void Reset() {
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			contacts.Clear();
			now = 0;
			frame = 0;
			Time.deltaTime = 0;
			Input.touches = new Touch[0];
			Input.mouseDown = Input.mouseUp = false;
			Input.mousePosition = Vector3.zero;
			Input.keys.Clear();
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.isLoadingLevel = false;
			Application.openedURL = null;
		}

		/// <summary>The touches of the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		/// <summary>The mouse for the next frame: where it is, and whether button 0 goes down or up.</summary>
		public static void SetMouse(Vector3 position, bool down, bool up) {
			Input.mousePosition = position;
			Input.mouseDown = down;
			Input.mouseUp = up;
		}

		/// <summary>Holds or releases a key until told otherwise.</summary>
		public static void SetKey(KeyCode key, bool held) {
			if (held) Input.keys.Add(key); else Input.keys.Remove(key);
		}

		internal static IEnumerable<BoxCollider> Colliders() {
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (BoxCollider box in o.GetComponents<BoxCollider>())
						if (box.enabled) yield return box;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.due = now + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		/// <summary>Calls a method of the behaviour by name, private ones too, as Unity sends its messages.</summary>
		internal static object Send(MonoBehaviour b, string name, params object[] args) {
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name);
				methods[key] = m;
			}
			if (m == null) return null;
			return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		static bool IsRunning(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Running() {
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				foreach (Component c in o.components)
					if (c is MonoBehaviour && IsRunning((MonoBehaviour)c)) running.Add((MonoBehaviour)c);
			return running;
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in Running())
				if (b.started && IsRunning(b)) Send(b, message);
		}

		/// <summary>Compares this frame's overlapping boxes with the last frame's and sends the messages to both objects.</summary>
		static void Contacts() {
			List<BoxCollider> boxes = new List<BoxCollider>(Colliders());
			HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
						touching.Add(Tuple.Create(boxes[i], boxes[j]));
			foreach (Tuple<BoxCollider, BoxCollider> pair in touching)
				if (!contacts.Contains(pair)) Contact(pair.Item1, pair.Item2, "Enter");
			foreach (Tuple<BoxCollider, BoxCollider> pair in contacts)
				if (!touching.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)) Contact(pair.Item1, pair.Item2, "Exit");
			contacts = touching;
		}

		static void Contact(BoxCollider a, BoxCollider b, string phase) {
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (BoxCollider[] pair in new[] { new[] { a, b }, new[] { b, a } })
				foreach (MonoBehaviour behaviour in pair[0].GetComponents<MonoBehaviour>())
					if (!behaviour.destroyed && pair[0].gameObject.activeInHierarchy)
						Send(behaviour, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)pair[1] : new Collision { transform = pair[1].transform });
		}
	}
}
