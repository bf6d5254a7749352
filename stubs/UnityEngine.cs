// Stand-in for the Unity engine, which this machine lacks: only the UnityEngine members that the
// game's scripts and the example call, doing their real work in memory. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object tests false as well as a missing one.
		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((GameObject)original).Copy ();
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			MonoBehaviour.Wake (copy.Tree ());
			return copy;
		}

		public static Object FindObjectOfType (Type type, bool includeInactive)
		{
			return SceneManagement.SceneManager.objects.Where (o => includeInactive || o.activeInHierarchy)
				.SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public bool activeSelf { get; private set; } = true;

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneManagement.SceneManager.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Turning an object on runs OnEnable, and Awake and Start the first time, for it and its children.
		public void SetActive (bool value)
		{
			// Switching an object off runs no OnDisable here, unlike Unity.
			bool was = activeSelf;
			activeSelf = value;
			if (value && !was)
				MonoBehaviour.Wake (Tree ());
		}

		internal IEnumerable<GameObject> Tree ()
		{
			return new[] { this }.Concat (transform.children.SelectMany (child => child.gameObject.Tree ()));
		}

		internal GameObject Copy ()
		{
			var copy = new GameObject (name) { activeSelf = activeSelf };
			foreach (var component in components.Where (c => !(c is Transform))) {
				var clone = component.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform) {
				var childCopy = child.gameObject.Copy ().transform;
				childCopy.parent = copy.transform;
				childCopy.localPosition = child.localPosition;
				childCopy.rotation = child.rotation;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Clone ()
		{
			var clone = (Component)MemberwiseClone ();
			clone.awoken = clone.started = false;
			return clone;
		}
	}

	public class MonoBehaviour : Component
	{
		// Calls the named method, private ones too, once the delay has passed, unless this is destroyed by then.
		public void Invoke (string methodName, float time)
		{
			// Unlike Unity, the delay is wall-clock time that Time.timeScale does not affect, and
			// the call runs on a thread-pool thread instead of the main thread.
			Task.Delay (TimeSpan.FromSeconds (time)).ContinueWith (task => {
				lock (SceneManagement.SceneManager.objects)
					if (this)
						Call (methodName);
			});
		}

		void Call (string methodName)
		{
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		// Unity's order: Awake (once) and OnEnable for every active component, then Start (once).
		internal static void Wake (IEnumerable<GameObject> objects)
		{
			var behaviours = objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var behaviour in behaviours.Where (b => b.gameObject.activeInHierarchy)) {
				if (!behaviour.awoken) {
					behaviour.awoken = true;
					behaviour.Call ("Awake");
				}
				behaviour.Call ("OnEnable");
			}
			foreach (var behaviour in behaviours.Where (b => b.gameObject.activeInHierarchy && !b.started)) {
				behaviour.started = true;
				behaviour.Call ("Start");
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation;

		// Like Unity, a new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public Vector3 position {
			// Only offsets add up along the chain; the parent rotation and scale that Unity
			// applies are ignored.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount => children.Count;

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToList ().GetEnumerator ();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This is a plain field, unlike Unity's material property, which reading can replace with
		/// a copy owned by this renderer.
		/// </summary>
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	// No clip is loaded, so a sound plays until it is stopped.
	public class AudioSource : Component
	{
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		// The upper bound is excluded, as in Unity's int Range.
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	// Kept in memory for the run, across scene loads.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key) => prefs.ContainsKey (key);

		public static int GetInt (string key) => prefs.TryGetValue (key, out var value) && value is int i ? i : 0;

		public static void SetInt (string key, int value) => prefs [key] = value;

		public static string GetString (string key) => prefs.TryGetValue (key, out var value) && value is string s ? s : "";

		public static void SetString (string key, string value) => prefs [key] = value;

		public static void DeleteAll () => prefs.Clear ();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;

		public GameObject[] GetRootGameObjects ()
		{
			return SceneManager.objects.Where (o => o.transform.parent == null).ToArray ();
		}
	}

	public static class SceneManager
	{
		// What Unity's build settings and scene files hold: each scene's name and what builds its objects.
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		static Scene active;

		public static Scene GetActiveScene () => active;

		/// <summary>
		/// Unlike Unity, which finishes LoadScene in the next frame, this destroys the old scene
		/// and builds and wakes the new one before it returns.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			var build = builders [sceneName];
			lock (objects) {
				foreach (var o in objects) {
					o.destroyed = true;
					o.components.ForEach (c => c.destroyed = true);
				}
				objects.Clear ();
				active.name = sceneName;
				build ();
				MonoBehaviour.Wake (objects.ToList ());
			}
		}
	}
}
