// Stand-in for Unity 4's engine services: input (fed by the host), time, PlayerPrefs (in memory),
// Application (scene loads and URLs are recorded, never carried out), Debug, cameras and the
// coroutine wait.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { LinuxPlayer, Android }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		internal static bool mouseDown, mouseUp;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 is fed; any other button reads false, where Unity also reports buttons 1
		/// and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Host.now; } }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		/// <summary>
		/// Does nothing: values stay in memory and end with the process, where Unity writes them to
		/// storage.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application {
		/// <summary>Set by the host; not Android unless it says so.</summary>
		public static RuntimePlatform platform;
		/// <summary>The running scene, set by the host, and then the scene last asked for.</summary>
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static bool isLoadingLevel;
		/// <summary>The URL last asked for; nothing is opened.</summary>
		public static string openedURL;

		public static void LoadLevel(string name) { loadedLevelName = name; isLoadingLevel = true; Debug.Log("LoadLevel(\"" + name + "\")"); }
		public static void LoadLevel(int index) { loadedLevel = index; isLoadingLevel = true; Debug.Log("LoadLevel(" + index + ")"); }
		public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL(" + url + ")"); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// main skips the camera's enabled flag, which Unity's Camera.main also requires.
	/// </summary>
	public class Camera : Behaviour {
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main { get { return Host.objects.FindAll(o => o.tag == "MainCamera" && o.activeInHierarchy).ConvertAll(o => o.GetComponent<Camera>()).Find(c => c != null); } }

		/// <summary>Plain: from the screen point on the camera's plane, straight ahead along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			// The camera's rotation and projection are ignored, one pixel being one world unit,
			// where Unity projects through the camera.
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	public class AudioClip : Object { }
	public class Texture2D : Object { }

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
	}

	public class Animation : Behaviour {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class SpriteRenderer : Component {
		public bool enabled = true;
		public Color color = Color.white;
	}

	public class LineRenderer : Component {
		readonly Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class TextMesh : Component {
		public string text = "";
	}
}
