// Stand-in for Unity 4's scene objects: GameObject, its components, Transform and MonoBehaviour.
// Positions are plain (world = the parent's world position + local; no parent rotation or scale),
// and rotations are Euler angles applied as Unity does (z, then x, then y).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj) {
			// Destroys at once, children and components included; Unity defers destruction to the
			// end of the frame.
			if (obj != null && !obj.destroyed) obj.OnDestroyed();
		}
		internal virtual void OnDestroyed() { destroyed = true; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			// Sends no OnEnable or OnDisable, unlike Unity.
			active = value;
			// As in Unity, a deactivated object's coroutines stop.
			if (!value) Host.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// No Awake or OnEnable is sent, unlike Unity, which calls Awake during AddComponent; Start
		/// waits for the next Host.Frame that finds the component running.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component { return components.Find(c => c is T) as T; }
		public T[] GetComponents<T>() where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		/// <summary>The first active object with this name, as Unity's Find returns active objects only.</summary>
		public static GameObject Find(string name) { return Host.objects.Find(o => o.name == name && o.activeInHierarchy); }

		internal override void OnDestroyed() {
			foreach (Transform child in transform.children.ToArray()) child.gameObject.OnDestroyed();
			transform.parent = null;
			Host.objects.Remove(this);
			foreach (Component component in components.ToArray()) component.OnDestroyed();
			destroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		/// <summary>
		/// Read-only here; Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }

		internal override void OnDestroyed() {
			gameObject.components.Remove(this);
			Host.routines.RemoveAll(r => r.owner == this);
			Host.invokes.RemoveAll(i => i.owner == this);
			destroyed = true;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { Host.StartCoroutine(this, (IEnumerator)Host.Send(this, methodName)); }
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.now + time }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localRotation;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting the parent keeps the world position and rotation and makes this its last child.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position, worldRotation = eulerAngles;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				eulerAngles = worldRotation;
			}
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Vector3 localEulerAngles {
			get { return Wrap(localRotation); }
			set { localRotation = value; }
		}
		public Vector3 eulerAngles {
			// Parent and local angles add axis by axis here, where Unity composes the rotations;
			// the two agree for turns about a single shared axis.
			get { return parent == null ? localEulerAngles : Wrap(parent.eulerAngles + localRotation); }
			set { localRotation = parent == null ? value : value - parent.eulerAngles; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
		public Vector3 up { get { return Rotate(Vector3.up); } }

		/// <summary>Moves along this object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + Rotate(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		/// <summary>Turns the forward axis (+z) toward the target.</summary>
		public void LookAt(Transform target) {
			Vector3 d = (target.position - position).normalized;
			eulerAngles = new Vector3(-(float)Math.Asin(d.y) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		Vector3 Rotate(Vector3 v) {
			Vector3 e = eulerAngles * Mathf.Deg2Rad;
			v = new Vector3(v.x * Mathf.Cos(e.z) - v.y * Mathf.Sin(e.z), v.x * Mathf.Sin(e.z) + v.y * Mathf.Cos(e.z), v.z);
			v = new Vector3(v.x, v.y * Mathf.Cos(e.x) - v.z * Mathf.Sin(e.x), v.y * Mathf.Sin(e.x) + v.z * Mathf.Cos(e.x));
			return new Vector3(v.x * Mathf.Cos(e.y) + v.z * Mathf.Sin(e.y), v.y, -v.x * Mathf.Sin(e.y) + v.z * Mathf.Cos(e.y));
		}
		static Vector3 Wrap(Vector3 e) { return new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360); }
	}
}
