// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, the attributes the game uses and the coroutine yield types. Plain code written
// for this game's calls; the Host class drives it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		[NonSerialized] internal string objectName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object obj ? this == obj : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Host.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
		public static Object Instantiate(Object original) { return Host.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Host.Instantiate(original, position, rotation);
		}
		/// <summary>The live components of a type on active objects in the scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component { return Host.Live<T>().ToArray(); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool isPrefab;
		[NonSerialized] internal bool keepOnLoad;
		[NonSerialized] readonly Transform trans;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			objectName = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Host.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		internal bool activeInHierarchy {
			get { return activeSelf && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}
		internal bool inScene { get { return !destroyed && !trans.root.gameObject.isPrefab; } }

		public void SetActive(bool value) { Host.SetActive(this, value, false); }
		public void SetActiveRecursively(bool state) { Host.SetActive(this, state, true); }

		public Component AddComponent(Type componentType) { return Host.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>This object and its children, depth first; inactive children are left out.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> list = new List<T>();
			Collect(this, list, true);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool self) where T : Component {
			if (!self && !go.activeSelf) return;
			foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list, false);
		}

		/// <summary>
		/// A plain string compare here. Unity reports an error when the tag is not defined in the
		/// project.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }
		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, false); }
		public void BroadcastMessage(string methodName) { Host.Send(this, methodName, null, true); }
		public void BroadcastMessage(string methodName, object parameter) { Host.Send(this, methodName, parameter, true); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Active objects in the scene only.</summary>
		public static GameObject Find(string name) {
			// Only an exact name matches here. Unity's Find also takes a path with slashes and
			// walks the hierarchy.
			foreach (GameObject go in Host.objects) if (go.name == name && go.inScene && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) {
			// A tag that no object has simply gives null here. Unity throws when the tag is not
			// defined in the project.
			foreach (GameObject go in Host.objects) if (go.tag == tag && go.inScene && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Light light { get { return go.light; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIText guiText { get { return go.guiText; } }
		public HingeJoint hingeJoint { get { return go.hingeJoint; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public Camera camera { get { return go.camera; } }

		/// <summary>For the stand-in's built-in components: fresh state after Instantiate copied the fields.</summary>
		internal virtual void AfterCopy() { }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && go.inScene && go.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// The returned Coroutine is an empty object, and the host treats yielding it like yielding
		/// null. So a coroutine that yields it waits one frame, unlike Unity, which waits until the
		/// started coroutine finishes.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine { }
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
