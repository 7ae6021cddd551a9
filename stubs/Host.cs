// Stand-in for the Unity player (UnityEngine): Host plays the player loop that the tests and the
// example drive, and Time, Input, Screen, Application and Debug hold the state it runs on. Plain
// code written for this game's calls; not Unity's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Outside a frame, a new component waits here and gets Awake and OnEnable at the start of the
	/// next Frame. Unity calls them inside AddComponent or Instantiate as soon as the object is
	/// active.
	/// </summary>
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Component> awakeQueue = new List<Component>();
		static List<Object> destroyQueue = new List<Object>();
		static List<KeyValuePair<double, Object>> delayedDestroys = new List<KeyValuePair<double, Object>>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool inFrame;
		internal static int frameCount, fixedStep;
		internal static double time, fixedTime;

		/// <summary>Exceptions the game's code threw; each is logged and the loop goes on, as in Unity.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static int FrameCount { get { return frameCount; } }

		public static void Reset() {
			objects.Clear(); awakeQueue.Clear(); destroyQueue.Clear(); delayedDestroys.Clear(); routines.Clear(); Errors.Clear();
			inFrame = false; frameCount = fixedStep = 0; time = fixedTime = 0;
			Time.timeScale = 1; Time.deltaTime = 0;
			Input.Clear();
			Screen.lockCursor = false; Screen.width = 1024; Screen.height = 768; Screen.fullScreen = false;
			GUI.Clear();
			Application.Clear();
			Physics.Clear();
			LayerMask.named.Clear();
			AudioListener.volume = 1;
			Random.rng = new System.Random(1);
			Lumos.events.Clear();
		}

		/// <summary>A GameObject kept out of the scene: Instantiate of it makes an active copy in the scene.</summary>
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		/// <summary>Sends a pointer message (OnMouseEnter, OnMouseDown, OnMouseUp) to an object.</summary>
		public static void Mouse(GameObject go, string message) { Send(go, message, null, false); }

		public static void Run(float seconds, float dt = 0.02f) {
			int n = (int)Math.Round(seconds / dt);
			for (int i = 0; i < n; i++) Frame(dt);
		}

		public static void Frame(float dt = 0.02f) {
			inFrame = true;
			frameCount++;
			foreach (Component c in awakeQueue.ToArray()) {
				if (c.destroyed || c.awoken) awakeQueue.Remove(c);
				else if (c.go.inScene && c.go.activeInHierarchy) { awakeQueue.Remove(c); Awake(c); }
			}
			time += dt * Time.timeScale;
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-7) {
				fixedTime += Time.fixedDeltaTime;
				fixedStep++;
				Time.time = (float)fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Phase("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(r => r.kind == Wait.Fixed && r.setStep < fixedStep);
			}
			Time.time = (float)time;
			Time.deltaTime = dt * Time.timeScale;
			Phase("Update");
			Application.AfterUpdate();
			Resume(r => r.setFrame < frameCount && (r.kind == Wait.Frame || r.kind == Wait.Seconds && time + 1e-6 >= r.until));
			Phase("LateUpdate");
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			GUI.BeginPass();
			// OnGUI gets one call per frame here. Unity calls it once for each GUI event, so each
			// frame has at least a layout call and a repaint call.
			Phase("OnGUI");
			GUI.EndPass();
			foreach (var d in delayedDestroys.ToArray())
				if (time + 1e-6 >= d.Key) { delayedDestroys.Remove(d); destroyQueue.Add(d.Value); }
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			inFrame = false;
		}

		/// <summary>Live components of a type on active objects in the scene.</summary>
		internal static List<T> Live<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) if (c is T t && !c.destroyed) list.Add(t);
			return list;
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.awoken && b.enabled && b.go.inScene && b.go.activeInHierarchy; }

		static void Phase(string message) {
			foreach (Behaviour b in Live<Behaviour>()) {
				if (!Runs(b)) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); }
				if (Runs(b)) Call(b, message);
			}
		}

		internal static void Awake(Component c) {
			c.awoken = true;
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
		}

		static MethodInfo Find(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a message on one component, as Unity does: a handler that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(Component c, string name, object arg = null) {
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			try {
				object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			} catch (TargetInvocationException ex) {
				Report(ex.InnerException);
			}
		}

		static void Report(Exception ex) {
			Errors.Add(ex);
			Console.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		/// <summary>
		/// A message that no enabled behaviour answers is dropped without a word. With their
		/// default options, Unity's SendMessage and BroadcastMessage log an error when nothing
		/// receives the message.
		/// </summary>
		internal static void Send(GameObject go, string name, object arg, bool broadcast) {
			if (!go || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.enabled && !b.destroyed) Call(b, name, arg);
			if (broadcast)
				foreach (Transform child in go.transform.children.ToArray()) Send(child.gameObject, name, arg, true);
		}

		internal static Component AddComponent(GameObject go, Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!go.GetComponent(req.m_Type0)) AddComponent(go, req.m_Type0 == typeof(Collider) ? typeof(BoxCollider) : req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.go = go;
			go.components.Add(c);
			Enlist(c);
			return c;
		}

		static void Enlist(Component c) {
			if (inFrame && c.go.inScene && c.go.activeInHierarchy) Awake(c);
			else awakeQueue.Add(c);
		}

		internal static void SetActive(GameObject go, bool value, bool recursive) {
			List<GameObject> tree = new List<GameObject>();
			Subtree(go, tree);
			Dictionary<GameObject, bool> was = tree.ToDictionary(g => g, g => g.activeInHierarchy);
			if (recursive) foreach (GameObject g in tree) g.activeSelf = value;
			else go.activeSelf = value;
			foreach (GameObject g in tree) {
				bool now = g.activeInHierarchy;
				if (now == was[g] || !g.inScene) continue;
				foreach (Component c in g.components.ToArray()) {
					if (now && !c.awoken) {
						if (inFrame) { awakeQueue.Remove(c); Awake(c); }
					} else if (c.awoken && c is Behaviour b && b.enabled) {
						if (!now) routines.RemoveAll(r => r.owner == b);
						Call(b, now ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		static void Subtree(GameObject go, List<GameObject> list) {
			list.Add(go);
			foreach (Transform t in go.transform.children) Subtree(t.gameObject, list);
		}

		internal static void Destroy(Object obj, float t) {
			if (!obj) return;
			if (t > 0) delayedDestroys.Add(new KeyValuePair<double, Object>(time + t, obj));
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				List<GameObject> tree = new List<GameObject>();
				Subtree(go, tree);
				foreach (GameObject g in tree) {
					foreach (Component c in g.components.ToArray()) DestroyComponent(c, g.activeInHierarchy);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			} else if (obj is Component c && !(c is Transform)) {
				DestroyComponent(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
		}

		static void DestroyComponent(Component c, bool active) {
			if (c is Behaviour b && b.awoken && b.enabled && active && c.go.inScene) Call(b, "OnDisable");
			c.destroyed = true;
			routines.RemoveAll(r => r.owner == c);
		}

		/// <summary>Copies a GameObject with its children and components: public fields are copied, private ones start fresh, and references inside the copy point at the copies.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject copy = CopyTree(src, null, map, pairs);
			foreach (var (from, to) in pairs) {
				for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized && (t.Assembly == typeof(Host).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
							f.SetValue(to, CopyValue(f.GetValue(from), map));
				to.AfterCopy();
			}
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			copy.transform.localScale = src.transform.lossyScale;
			foreach (var (_, to) in pairs) Enlist(to);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			GameObject copy = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			copy.activeSelf = src.activeSelf;
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(copy.transform);
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a) {
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType) {
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) n.Add(CopyValue(e, map));
				return n;
			}
			if (v != null && !v.GetType().IsValueType && v.GetType().IsSerializable && v.GetType().Assembly != typeof(Host).Assembly && !(v is string)) {
				object n = Activator.CreateInstance(v.GetType());
				foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(n, CopyValue(f.GetValue(v), map));
				return n;
			}
			return v;
		}

		// Coroutines
		enum Wait { Frame, Seconds, Fixed }
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public Wait kind;
			public double until;
			public int setFrame, setStep;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r) {
			try {
				if (!r.body.MoveNext()) return false;
			} catch (Exception ex) {
				Report(ex);
				return false;
			}
			object y = r.body.Current;
			r.setFrame = frameCount;
			r.setStep = fixedStep;
			if (y is WaitForSeconds w) { r.kind = Wait.Seconds; r.until = time + w.seconds; } else r.kind = y is WaitForFixedUpdate ? Wait.Fixed : Wait.Frame;
			return true;
		}

		static void Resume(Func<Routine, bool> due) {
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r) || !due(r)) continue;
				if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { routines.Remove(r); continue; }
				if (!Step(r)) routines.Remove(r);
			}
		}

		// Levels
		internal static void LoadLevel() {
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.transform.parentTransform == null) Send(go, "OnLevelWasLoaded", Application.loadedLevel, true);
		}

		internal static void Quit() {
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.transform.parentTransform == null) Send(go, "OnApplicationQuit", null, true);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	/// <summary>Input that the host sets by name: axes, buttons and keys.</summary>
	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Dictionary<string, int> buttons = new Dictionary<string, int>();
		static HashSet<string> keys = new HashSet<string>();
		static int resetFrame = -1;

		internal static void Clear() { axes.Clear(); buttons.Clear(); keys.Clear(); resetFrame = -1; }
		static bool Cleared { get { return resetFrame == Host.frameCount; } }

		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>A button that goes down counts as down on the next frame the host runs.</summary>
		public static void SetButton(string name, bool down) {
			if (!down) buttons.Remove(name);
			else if (!buttons.ContainsKey(name)) buttons[name] = Host.inFrame ? Host.frameCount : Host.frameCount + 1;
		}
		public static void SetKey(string name, bool down) { if (down) keys.Add(name); else keys.Remove(name); }

		/// <summary>
		/// The value set by SetAxis comes back at once, with no smoothing. Unity moves keyboard and
		/// button axes toward the pressed value over time, by each axis's sensitivity and gravity.
		/// </summary>
		public static float GetAxis(string name) { return !Cleared && axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetButton(string name) { return !Cleared && buttons.ContainsKey(name); }
		public static bool GetButtonDown(string name) { return !Cleared && buttons.TryGetValue(name, out int f) && f == Host.frameCount; }
		public static bool GetKey(string name) { return !Cleared && keys.Contains(name); }
		public static void ResetInputAxes() { resetFrame = Host.frameCount; }
	}

	public static class Screen {
		public static bool lockCursor;
		public static int width = 1024, height = 768;
		public static bool fullScreen;
	}

	public static class Application {
		static int pendingLevel = -1, loadFrame;
		public static int loadedLevel { get; private set; }
		public static bool isLoadingLevel { get; private set; }
		/// <summary>
		/// Always false in this stub. Unity answers true when the game runs in its web player.
		/// </summary>
		public static bool isWebPlayer { get { return false; } }
		/// <summary>Set by Quit, for the host to see.</summary>
		public static bool HasQuit { get; private set; }

		internal static void Clear() { pendingLevel = -1; loadedLevel = 0; isLoadingLevel = false; HasQuit = false; }

		public static void LoadLevel(int index) {
			pendingLevel = index;
			isLoadingLevel = true;
			loadFrame = Host.frameCount + 1;
		}
		internal static void AfterUpdate() {
			if (pendingLevel < 0 || Host.frameCount < loadFrame) return;
			loadedLevel = pendingLevel;
			pendingLevel = -1;
			isLoadingLevel = false;
			Host.LoadLevel();
		}
		/// <summary>
		/// This only sends OnApplicationQuit and raises HasQuit, and frames go on if the host keeps
		/// calling them. Unity ends the player instead, and ignores Quit in the editor.
		/// </summary>
		public static void Quit() {
			Host.Quit();
			HasQuit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing in this stub. Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		/// <summary>
		/// Draws nothing in this stub. Unity draws the ray from start along dir in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
