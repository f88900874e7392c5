// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that the scripts,
// the example and the tests use. Engine runs the frames that the Unity player would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Action<string> loader;
		internal static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		public static Collider tap;
		internal static string pending;
		internal static double now;
		static int frames;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> met = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		// The components of the active objects, in creation order.
		public static List<Component> live() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
		}

		public static void frame(float length) {
			if (pending != null) {
				string scene = pending;
				pending = null;
				Debug.Log("scene: " + scene);
				objects.Clear();
				routines.Clear();
				met.Clear();
				loader(scene);
				foreach (MonoBehaviour b in live().OfType<MonoBehaviour>()) {
					if (!b.awake && b.gameObject.activeInHierarchy) {
						wake(b);
					}
				}
			}
			frames++;
			Time.deltaTime = length * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in live().OfType<MonoBehaviour>()) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					IEnumerator body = send(b, "Start") as IEnumerator;
					if (body != null) {
						b.StartCoroutine(body);
					}
				}
			}
			triggers();
			foreach (MonoBehaviour b in live().OfType<MonoBehaviour>()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) {
					send(b, "Update");
				}
			}
			foreach (Routine r in routines.ToList()) {
				if (!r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				} else if (r.frame < frames && now >= r.until - 1e-6) {
					step(r);
				}
			}
			foreach (Animation a in live().OfType<Animation>()) {
				a.advance(Time.deltaTime);
			}
			tap = null;
		}

		static void triggers() {
			List<Collider> colliders = live().OfType<Collider>().ToList();
			HashSet<(Collider, Collider)> meeting = new HashSet<(Collider, Collider)>();
			foreach (Collider t in colliders.Where(c => c.isTrigger)) {
				// Triggers here are spheres, met by centre distance against the radius sum with no
				// Rigidbody needed, and only the trigger's object hears OnTriggerEnter and
				// OnTriggerStay. Unity also tells the other collider's object and sends
				// OnTriggerExit, which this stub never does.
				foreach (Collider o in colliders.Where(c => !c.isTrigger && c.gameObject != t.gameObject)) {
					if (t.gameObject.activeInHierarchy && o.gameObject.activeInHierarchy && Vector3.Distance(t.transform.position, o.transform.position) <= t.radius + o.radius) {
						meeting.Add((t, o));
						if (!met.Contains((t, o))) {
							t.SendMessage("OnTriggerEnter", o);
						}
						t.SendMessage("OnTriggerStay", o);
					}
				}
			}
			met = meeting;
		}

		internal static void wake(MonoBehaviour b) {
			if (!b.awake) {
				b.awake = true;
				send(b, "Awake");
			}
			if (b.enabled) {
				send(b, "OnEnable");
			}
		}

		internal static void start(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			step(r);
		}

		internal static void stop(MonoBehaviour owner) {
			routines.RemoveAll(r => r.owner == owner);
		}

		static void step(Routine r) {
			r.frame = frames;
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0 : now + wait.seconds;
		}

		// Calls the method of that name and number of arguments, private ones too, as Unity's messages do.
		internal static object send(object target, string name, params object[] args) {
			(Type, string, int) key = (target.GetType(), name, args.Length);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				m = methods[key] = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			}
			if (m == null) {
				return null;
			}
			ParameterInfo[] p = m.GetParameters();
			object[] values = args.Select((a, i) => p[i].ParameterType.IsInstanceOfType(a) ? a : Convert.ChangeType(a, p[i].ParameterType)).ToArray();
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
		}
	}

	public class Object {
		public string name;

		public static implicit operator bool(Object o) {
			// Only null counts as false in this stub; Unity also treats a destroyed object as
			// false.
			return o != null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] components) {
			this.name = name;
			// Of the component types passed, only RectTransform has any effect, whereas Unity adds
			// each listed component.
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == activeSelf) {
				return;
			}
			// The behaviours that change state are the active ones after activating, and before deactivating.
			MonoBehaviour[] was = value ? null : GetComponentsInChildren<MonoBehaviour>();
			activeSelf = value;
			foreach (MonoBehaviour b in was ?? GetComponentsInChildren<MonoBehaviour>()) {
				if (value) {
					Engine.wake(b);
				} else if (b.awake && b.enabled) {
					Engine.send(b, "OnDisable");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) {
					return c;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				collect(found);
			}
			return found.ToArray();
		}

		void collect<T>(List<T> found) {
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf)) {
				child.gameObject.collect(found);
			}
		}

		public void SendMessage(string name, params object[] args) {
			// A message that no component has a method for is dropped silently in this stub;
			// Unity's SendMessage by default logs an error for it.
			foreach (Component c in components.ToList()) {
				Engine.send(c, name, args);
			}
		}

		public static GameObject Find(string name) {
			// This stub matches the name alone; Unity's Find also accepts a slash-separated
			// hierarchy path.
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string name, params object[] args) {
			gameObject.SendMessage(name, args);
		}
	}

	public class Behaviour : Component {
		internal bool awake;
		internal bool started;
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (value != on) {
					on = value;
					if (awake && gameObject.activeInHierarchy) {
						Engine.send(this, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator body) {
			Engine.start(this, body);
		}

		public void StopAllCoroutines() {
			Engine.stop(this);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// A scene loads at the start of the next frame, so a coroutine waiting on this ends with its scene.
	public class AsyncOperation {
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 position {
			// World position is the parent's position plus the local position, ignoring the
			// parent's rotation and scale, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set {
				Quaternion p = parent == null ? Quaternion.identity : parent.rotation;
				localRotation = new Quaternion(-p.x, -p.y, -p.z, p.w) * value;
			}
		}

		public void SetParent(Transform value) {
			Vector3 at = position;
			if (parent != null) {
				parent.children.Remove(this);
			}
			parent = value;
			if (value != null) {
				value.children.Add(this);
			}
			position = at;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			double pitch = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler((float)(-pitch * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		public void Rotate(Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler(eulers);
		}
	}

	public class RectTransform : Transform {
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return axis(0, 1, 0, y) * axis(1, 0, 0, x) * axis(0, 0, 1, z);
		}

		public static Quaternion Euler(Vector3 angles) {
			return Euler(angles.x, angles.y, angles.z);
		}

		static Quaternion axis(float x, float y, float z, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}

		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float time {
			get { return (float)Engine.now; }
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.pending = name;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void OpenURL(string url) {
			Debug.Log("open: " + url);
		}

		public static void Quit() {
			Debug.Log("quit");
			Engine.quit = true;
		}
	}

	// Kept in PlayerPrefs.txt in the current folder, one key=value a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> all {
			get {
				if (values == null) {
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key) {
			int value;
			all.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			all[key] = value;
			File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public float radius = 1f;
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray();
		}
	}

	// The host taps a collider for one frame: that is what the ray hits.
	public struct Ray {
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { collider = Engine.tap };
			return Engine.tap != null && Engine.tap.gameObject.activeInHierarchy;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.tap != null;
		}
	}

	public class AnimationState {
		public float time;
		public float length;
		public string endEvent;
		internal bool playing;
	}

	public class Animation : Component {
		public string clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue(name, out state)) {
					state = states[name] = new AnimationState();
				}
				return state;
			}
		}

		public void Play() {
			Play(clip);
		}

		public void Play(string name) {
			foreach (KeyValuePair<string, AnimationState> s in states.Where(s => s.Key != name)) {
				s.Value.playing = false;
				s.Value.time = 0;
			}
			AnimationState state = this[name];
			if (!state.playing) {
				state.playing = true;
				state.time = 0;
				Debug.Log("animation: " + gameObject.name + " " + name);
			}
		}

		public void Stop() {
			foreach (AnimationState s in states.Values) {
				s.playing = false;
				s.time = 0;
			}
		}

		// A clip's end event is sent to its object when its time passes the clip's length.
		internal void advance(float delta) {
			foreach (AnimationState s in states.Values.Where(s => s.playing).ToList()) {
				s.time += delta;
				if (s.endEvent != null && s.time >= s.length && s.time - delta < s.length) {
					SendMessage(s.endEvent);
				}
			}
		}
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			return bools.ContainsKey(name) && bools[name];
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public bool mute;

		/// <summary>
		/// Only logs the clip name; unlike Unity, no sound is played.
		/// </summary>
		public void PlayOneShot(AudioClip clip) {
			if (!mute) {
				Debug.Log("sound: " + clip.name);
			}
		}
	}

	public class Sprite : Object {
	}

	// The art is not part of the sources: a loaded asset is a blank placeholder named after its path.
	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			// Never null in this stub, even for a path with no asset, whereas Unity's
			// Resources.Load gives null then.
			return new T { name = path };
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite overrideSprite;
		public float fillAmount = 1f;
	}

	public class Slider : Component {
		public float value;
	}
}
