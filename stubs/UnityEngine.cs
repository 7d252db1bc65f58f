// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms): only the
// members that the game's scripts and the example call. No renderer and no physics engine: objects
// live in one scene list, Engine.Frame runs one frame, colliders are boxes around their position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		static bool Alive(Object o){ return !ReferenceEquals(o, null) && !o.destroyed; }
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b){ return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b){ return !(a == b); }

		/// <summary>
		/// Only a GameObject can be cloned here; passing a component throws InvalidCastException,
		/// whereas Unity's Instantiate also copies a component together with its object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake(clone);
			return clone;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; a component throws InvalidCastException,
		/// whereas Unity's Destroy also removes a single component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0){
			Engine.doomed.Add(((GameObject)obj, Time.time + t));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject"){
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value){
			active = value;
			Engine.Wake(this);
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Wake(this);
			return component;
		}

		// Calls the named method on every script of this object, private ones too.
		public void SendMessage(string methodName, object value = null){
			// Unity sends no messages to inactive objects and by default logs an error when no
			// method receives one. This stub reaches inactive objects and passes over a missing
			// method silently.
			foreach (Component component in components.ToArray()) {
				component.Call(methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag){ return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Transform {
		public GameObject gameObject;
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// Children keep their offset from their parent.
		public Vector3 position {
			// Parent rotation and scale are ignored here: a child's world position is just its
			// parent's position plus its local one, unlike in Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null){ gameObject.SendMessage(methodName, value); }

		internal void Call(string methodName, object value = null){
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method != null) {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		internal Component Clone(GameObject owner){
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			// The copy's fields keep pointing at the original's objects, whereas Unity's
			// Instantiate redirects references inside the copied hierarchy to the new copies.
			if (copy is MonoBehaviour behaviour) behaviour.awake = behaviour.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		public void Invoke(string methodName, float time){ Engine.invokes.Add((this, methodName, Time.time + time)); }
		public void CancelInvoke(string methodName){ Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName); }

		// Runs to the first yield now, then one step each frame.
		public void StartCoroutine(IEnumerator routine){
			// Whatever the routine yields is ignored, so every yielded value, even one that makes
			// Unity wait, pauses it only until the next frame.
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}

	public class Collider : Component {
		/// <summary>
		/// Unity's Collider has no size of its own; here every collider is an axis-aligned box
		/// around the object's position.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal Vector3 min { get { return transform.position - size / 2; } }
		internal Vector3 max { get { return transform.position + size / 2; } }
	}

	public class Camera : Component {
		public int pixelWidth = 480, pixelHeight = 800;
		public float orthographicSize = 10;

		/// <summary>
		/// Unity's Camera.main looks for the MainCamera tag; this takes the first active object
		/// with a Camera, whatever its tag.
		/// </summary>
		public static Camera main { get { return Engine.Active().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		float pixelsPerUnit { get { return pixelHeight / (2 * orthographicSize); } }

		// Looks straight down: screen x is world x, screen y is world z.
		public Ray ScreenPointToRay(Vector3 point){
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (point.x - pixelWidth / 2) / pixelsPerUnit, c.y, c.z + (point.y - pixelHeight / 2) / pixelsPerUnit), new Vector3(0, -1, 0));
		}

		public Vector3 WorldToScreenPoint(Vector3 point){
			Vector3 c = transform.position;
			return new Vector3((point.x - c.x) * pixelsPerUnit + pixelWidth / 2, (point.z - c.z) * pixelsPerUnit + pixelHeight / 2, c.y - point.y);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play(){ Debug.Log("[Sound] " + (clip == null ? "(none)" : clip.name)); }
		public void PlayOneShot(AudioClip one){ Debug.Log("[Sound] " + (one == null ? "(none)" : one.name)); }
	}

	public class Animator : Component {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetFloat(string name, float value){ values[name] = value; }
		public void SetTrigger(string name){ Debug.Log("[Animator " + gameObject.name + "] " + name); }

		public void SetBool(string name, bool value){
			if (!values.TryGetValue(name, out object old) || !old.Equals(value)) Debug.Log("[Animator " + gameObject.name + "] " + name + " = " + value);
			values[name] = value;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 to = target - current;
			float distance = to.magnitude;
			return distance <= maxDistanceDelta ? target : current + to / distance * maxDistanceDelta;
		}

		public override string ToString(){ return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Mathf {
		public static float Repeat(float t, float length){ return t - (float)Math.Floor(t / length) * length; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction){ this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		// The nearest box on the mask's layers that the ray enters within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask){
			hit = new RaycastHit();
			foreach (Collider c in Engine.Colliders().Where(c => ((layerMask >> c.gameObject.layer) & 1) == 1)) {
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						if (o < c.min[i] || o > c.max[i]) far = -1;
						continue;
					}
					float t1 = (c.min[i] - o) / d, t2 = (c.max[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) {
					maxDistance = near;
					hit = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
				}
			}
			return hit.collider != null;
		}
	}

	public static class LayerMask {
		/// <summary>
		/// Only these two names are known, with Ground fixed at 8, whereas Unity reads the
		/// project's layer settings.
		/// </summary>
		public static int NameToLayer(string layerName){ return layerName == "Default" ? 0 : layerName == "Ground" ? 8 : -1; }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static bool mouseDown;
		internal static KeyCode key;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only the left button, 0, is ever down.
		/// </summary>
		public static bool GetMouseButtonDown(int button){ return mouseDown && button == 0; }
		// A key is pressed for one frame, so it is down on that frame alone.
		public static bool GetKeyDown(KeyCode code){ return key == code; }
	}

	public enum RuntimePlatform { Android }

	public class AsyncOperation {
		internal string scene;
		public bool allowSceneActivation = true;
	}

	public static class Application {
		/// <summary>
		/// Always Android here, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void LoadLevel(string name){ LoadLevelAsync(name); }

		// The scene switches at the end of a frame in which allowSceneActivation is true.
		public static AsyncOperation LoadLevelAsync(string name){
			AsyncOperation operation = new AsyncOperation { scene = name };
			Engine.loads.Add(operation);
			return operation;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live in a tab-separated file in the user's home folder and reach it only through
		/// Save.
		/// </summary>
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-playerprefs");
		static Dictionary<string, string> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, string> Values {
			get {
				return values ?? (values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>());
			}
		}

		public static void SetInt(string key, int value){ Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value){ Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static int GetInt(string key, int defaultValue = 0){ return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0){ return Values.TryGetValue(key, out string v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static void Save(){ File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
	}

	// A real HTTP GET, finished before the coroutine that made it resumes.
	public class WWW {
		public string text, error;

		public WWW(string url){
			try {
				using (var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
					text = client.GetStringAsync(url).Result;
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}

	public static class Resources {
		// An AudioClip named after the file found under the game's Resources folder, else null.
		public static Object Load(string path){
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return found == null ? null : new AudioClip { name = Path.GetFileNameWithoutExtension(found) };
		}
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active { get; set; }
		/// <summary>
		/// Until Active is set, these throw NullReferenceException, whereas Unity's Social.Active
		/// falls back to a built-in platform.
		/// </summary>
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string id, double progress, Action<bool> callback){ Active.ReportProgress(id, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback){ Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI(){ Active.ShowAchievementsUI(); }
	}

	// The engine's own loop, played by the example: scenes by name, one frame at a time.
	public static class Engine {
		public const float FrameStep = 0.02f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string Scene;
		public static List<GameObject> Objects = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour behaviour, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static List<(GameObject target, float at)> doomed = new List<(GameObject, float)>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool building;

		public static IEnumerable<GameObject> Active(){ return Objects.Where(o => o.activeInHierarchy).ToArray(); }
		internal static IEnumerable<Collider> Colliders(){ return Active().SelectMany(o => o.components.OfType<Collider>()); }

		// Builds the named scene; Awake runs once the whole scene is built, then Start.
		public static void Load(string name){
			foreach (GameObject o in Objects.ToArray()) Kill(o);
			Objects.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); loads.Clear(); touching.Clear();
			Scene = name;
			building = true;
			Scenes[name]();
			building = false;
			foreach (GameObject o in Objects.ToArray()) Wake(o);
			StartAll();
		}

		// Takes an object and its children out of the scene: a prefab is never updated or found.
		public static GameObject Prefab(GameObject prefab){
			Objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
			return prefab;
		}

		public static void Tap(float x, float y){
			Input.mouseDown = true;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void Key(KeyCode code){ Input.key = code; }

		public static void Frame(){
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			StartAll();
			Touch();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) {
				if (Live(b)) b.Call("Update");
			}
			foreach (var i in invokes.ToArray().Where(i => i.at <= Time.time)) {
				invokes.Remove(i);
				if (i.behaviour != null) i.behaviour.Call(i.method);
			}
			foreach (var r in routines.ToArray()) {
				if (r.behaviour == null || !r.routine.MoveNext()) routines.Remove(r);
			}
			Input.mouseDown = false;
			Input.key = KeyCode.None;
			foreach (var d in doomed.ToArray().Where(d => d.at <= Time.time)) {
				doomed.Remove(d);
				Kill(d.target);
			}
			AsyncOperation load = loads.Find(l => l.allowSceneActivation);
			if (load != null) Load(load.scene);
		}

		static void StartAll(){
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
				if (Live(b)) { b.started = true; b.Call("Start"); }
			}
		}

		static MonoBehaviour[] Behaviours(){ return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray(); }
		static bool Live(MonoBehaviour b){ return b.gameObject.activeInHierarchy && !b.gameObject.destroyed; }

		// OnTriggerEnter on both sides when two colliders, one a trigger, start to overlap.
		static void Touch(){
			Collider[] all = Colliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					bool overlap = Enumerable.Range(0, 3).All(k => a.min[k] < b.max[k] && b.min[k] < a.max[k]);
					// Unity raises trigger events only when one of the two has a Rigidbody, and it
					// also sends OnTriggerStay and OnTriggerExit. Here any overlapping pair that
					// includes a trigger gets OnTriggerEnter alone.
					if ((a.isTrigger || b.isTrigger) && overlap && now.Add((a, b)) && !touching.Contains((a, b))) {
						a.SendMessage("OnTriggerEnter", b);
						b.SendMessage("OnTriggerEnter", a);
					}
				}
			}
			touching = now;
		}

		internal static void Wake(GameObject o){
			if (building || !o.activeInHierarchy) return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray().Where(b => !b.awake)) {
				b.awake = true;
				b.Call("Awake");
			}
			foreach (Transform child in o.transform.children.ToArray()) Wake(child.gameObject);
		}

		internal static GameObject Clone(GameObject original, Transform parent){
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			copy.components = original.components.Select(c => c.Clone(copy)).ToList();
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		static void Kill(GameObject o){
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			Objects.Remove(o);
			foreach (Transform child in o.transform.children.ToArray()) Kill(child.gameObject);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
	public class InputField : Component { public string text = ""; }
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
