// Stand-in for Unity's sound, animation, picture and GUI types (UnityEngine). Nothing is drawn or
// heard: each keeps the state the game sets and records what it played or drew for the host to
// read. Plain code written for this game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
		public AudioClip(string name) { objectName = name; }
	}
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		[NonSerialized] bool playing;
		/// <summary>Every clip that Play or PlayOneShot started, in order, for the host to read.</summary>
		[NonSerialized] public List<AudioClip> Played = new List<AudioClip>();
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; Played.Add(clip); }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { Played.Add(clip); }
		internal override void AfterCopy() { Played = new List<AudioClip>(); }
	}
	public static class AudioListener {
		public static float volume = 1;
	}

	public class AnimationClip : Object {
		public float length;
		public AnimationClip(string name, float length) { objectName = name; this.length = length; }
	}
	public class AnimationState {
		public string name;
		public float time, speed = 1, length;
	}
	public class Animation : Behaviour {
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		public List<string> clipNames = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> states;
		[NonSerialized] AnimationState playing;

		Dictionary<string, AnimationState> States {
			get {
				if (states == null) {
					states = new Dictionary<string, AnimationState>();
					for (int i = 0; i < clips.Count; i++)
						states[clipNames[i]] = new AnimationState { name = clipNames[i], length = clips[i].length };
				}
				return states;
			}
		}
		public AnimationState this[string name] { get { return States.TryGetValue(name, out AnimationState s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName) {
			clips.Add(clip);
			clipNames.Add(newName);
			states = null;
			if (this.clip == null) this.clip = clip;
		}
		public bool Play() { return clip != null && Play(clipNames[clips.IndexOf(clip)]); }
		public bool Play(string name) {
			AnimationState s = this[name];
			if (s == null) return false;
			playing = s;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public bool IsPlaying(string name) { return playing != null && playing.name == name; }
		/// <summary>The name of the state playing now, for the host to read.</summary>
		public string Playing { get { return playing?.name; } }
		internal void Advance(float dt) { if (playing != null && enabled) playing.time += playing.speed * dt; }
	}

	public class Texture : Object {
		public int width, height;
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		public Material() { }
		public Material(Material source) {
			objectName = source.name; color = source.color; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized] bool ownMaterial;
		/// <summary>This renderer's own copy of its material.</summary>
		public Material material {
			get {
				if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}
	public class LineRenderer : Renderer {
		/// <summary>The points the game set, for the host to read.</summary>
		public Vector3[] Points = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { Points[index] = position; }
	}
	public class ParticleEmitter : Component {
		public bool emit = true;
	}
	public class MeshFilter : Component { }
	public class Light : Behaviour {
		public Color color = Color.white;
	}
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}
	public class GUIText : Behaviour {
		public string text = "";
	}
	public class GUISkin : Object { }

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (Camera c in Host.Live<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		/// <summary>A perspective projection onto the screen's size; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
		}
	}

	/// <summary>Immediate-mode GUI: each OnGUI pass records what it drew; the host clicks by text.</summary>
	public static class GUI {
		public class Entry {
			public string kind, text;
			public Rect rect;
			public float value;
		}
		public static GUISkin skin;
		public static bool changed;
		static List<Entry> pass = new List<Entry>();
		static List<string> clicks = new List<string>();
		static Dictionary<int, float> slides = new Dictionary<int, float>();
		static int sliderCount;
		/// <summary>What the last OnGUI pass drew.</summary>
		public static List<Entry> Drawn = new List<Entry>();

		internal static void Clear() { pass.Clear(); Drawn.Clear(); clicks.Clear(); slides.Clear(); skin = null; changed = false; }
		/// <summary>Clicks a Button, Toggle or SelectionGrid entry by its text; the control reports it in the next pass.</summary>
		public static void Click(string text) { clicks.Add(text); }
		/// <summary>Sets a HorizontalSlider, by its place among the pass's sliders, in the next pass.</summary>
		public static void Slide(int place, float value) { slides[place] = value; }
		public static bool Shows(string text) { return Drawn.Exists(e => e.text == text); }

		internal static void BeginPass() { pass = new List<Entry>(); sliderCount = 0; changed = false; }
		internal static void EndPass() { Drawn = pass; clicks.Clear(); slides.Clear(); }

		static void Record(string kind, Rect rect, string text, float value) {
			pass.Add(new Entry { kind = kind, rect = rect, text = text, value = value });
		}
		static bool Clicked(string text) {
			if (!clicks.Remove(text)) return false;
			changed = true;
			return true;
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, 0); }
		public static void Box(Rect position, string text) { Record("Box", position, text, 0); }
		public static bool Button(Rect position, string text) {
			Record("Button", position, text, 0);
			return Clicked(text);
		}
		public static bool Toggle(Rect position, bool value, string text) {
			if (Clicked(text)) value = !value;
			Record("Toggle", position, text, value ? 1 : 0);
			return value;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			if (slides.TryGetValue(sliderCount++, out float v)) { value = Mathf.Clamp(v, leftValue, rightValue); changed = true; }
			Record("HorizontalSlider", position, null, value);
			return value;
		}
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) {
			for (int i = 0; i < texts.Length; i++) if (Clicked(texts[i])) selected = i;
			Record("SelectionGrid", position, string.Join("|", texts), selected);
			return selected;
		}
	}
}
