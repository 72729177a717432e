// Stand-in for the Unity engine, which cannot run here: only the members that the game scripts
// call, plus what the example needs to build a level in code and run its frames. Nothing is
// drawn; physics is axis-aligned boxes for raycasts and triggers; a frame is 0.02 s × timeScale.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward => new(0, 0, 1);
		public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Color(float r, float g, float b)
	{
		public static Color gray = new(.5f, .5f, .5f), white = new(1, 1, 1), red = new(1, 0, 0);
	}

	public record struct Ray(Vector3 origin, Vector3 direction);

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public enum KeyCode { Escape }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		/// <summary>
		/// Marking is immediate, so the object tests false and drops out of raycasts and frames at
		/// once; Unity delays destruction until after the current Update loop. A destroyed
		/// component stays on its object here and keeps getting messages, whereas Unity removes it.
		/// </summary>
		public static void Destroy(Object o) => o.destroyed = true;
		public static T FindObjectOfType<T>() => Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		public static readonly List<GameObject> all = new();
		internal readonly List<Component> components = new();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		/// <summary>
		/// Neither Awake nor OnEnable is called here, unlike Unity, which calls them when the
		/// component is added.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) => Console.WriteLine(message);
	}

	// There is no local space: localPosition is position. Only the heading (y) turns directions.
	public class Transform : Component
	{
		public Vector3 position, localEulerAngles, localScale = new(1, 1, 1);
		public Transform parent;
		public Vector3 localPosition { get => position; set => position = value; }
		public Vector3 forward => TransformDirection(Vector3.forward);
		public Vector3 TransformDirection(Vector3 v)
		{
			float a = localEulerAngles.y * MathF.PI / 180, cos = MathF.Cos(a), sin = MathF.Sin(a);
			return new(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
		public void Translate(float x, float y, float z) => position += TransformDirection(new(x, y, z));
	}

	// A box, size wide, around its object's position.
	public class Collider : Component
	{
		public Vector3 size = new(1, 1, 1);
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
		public void SetFloat(string name, float value) => floats[name] = value;
	}

	public class Camera : Behaviour
	{
		// Screen point (x, y) is the world point camera position + (x, y, 0).
		public Ray ScreenPointToRay(Vector3 point) => new(transform.position + new Vector3(point.x, point.y, 0), transform.forward);
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

		// The nearest box of an active object along the ray; a ray that starts inside a box misses it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			var d = direction * (1 / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
			foreach (var box in Engine.Boxes())
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float low = box.transform.position[i] - box.size[i] / 2 - origin[i], high = low + box.size[i];
					if (d[i] == 0)
					{
						if (low > 0 || high < 0) far = -1;
					}
					else
					{
						near = Math.Max(near, Math.Min(low / d[i], high / d[i]));
						far = Math.Min(far, Math.Max(low / d[i], high / d[i]));
					}
				}
				if (near > 0 && near <= far && near <= maxDistance)
				{
					maxDistance = near;
					hit = new RaycastHit { collider = box, point = origin + d * near };
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode? key;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode code) => key == code;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new();
		/// <summary>
		/// Values live only in memory for the process; Unity saves them between runs.
		/// </summary>
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Debug
	{
		/// <summary>
		/// Both do nothing here; Unity draws the lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	// Loading a level records and prints it; nothing is loaded. There is no store app to open.
	public static class Application
	{
		public static string[] levels;
		public static int loadedLevel;
		public static string loadedLevelName => levels[loadedLevel];
		public static string levelToLoad, url;
		public static void LoadLevel(int index) => LoadLevel(levels[index]);
		public static void LoadLevel(string name)
		{
			levelToLoad = name;
			Console.WriteLine("load " + name);
		}
		public static void OpenURL(string address)
		{
			url = address;
			Console.WriteLine("open " + address);
		}
	}

	public static class Engine
	{
		static HashSet<(Collider, Collider)> touching = new();

		internal static IEnumerable<GameObject> Live() => GameObject.all.Where(g => g.activeInHierarchy);
		internal static IEnumerable<Collider> Boxes() => Live().SelectMany(g => g.components.OfType<Collider>());

		// Start, Update, OnAnimatorMove, then OnTriggerEnter on both sides of each box pair, one a
		// trigger, that has begun to overlap; then destroyed objects go and the frame's input ends.
		public static void Frame()
		{
			var scripts = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => s.enabled && !s.started))
			{
				script.started = true;
				Send(script, "Start");
			}
			foreach (var script in scripts.Where(s => s.started))
				Send(script, "Update");
			foreach (var script in scripts.Where(s => s.GetComponent<Animator>() != null))
				Send(script, "OnAnimatorMove");
			var boxes = Boxes().ToList();
			HashSet<(Collider, Collider)> now = new();
			// Any two boxes raise the message when one of them is a trigger, even with no
			// Rigidbody, which Unity requires; Unity also sends trigger messages in the physics
			// step before Update, not after it.
			foreach (var a in boxes)
				foreach (var b in boxes)
					if (a != b && (a.isTrigger || b.isTrigger) && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
						foreach (var script in a.gameObject.components.OfType<MonoBehaviour>())
							Send(script, "OnTriggerEnter", b);
			touching = now;
			GameObject.all.RemoveAll(g => g.destroyed);
			Input.mouseDown = Input.mouseUp = false;
			Input.key = null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			for (int i = 0; i < 3; i++)
				if (Math.Abs(a.transform.position[i] - b.transform.position[i]) >= (a.size[i] + b.size[i]) / 2)
					return false;
			return true;
		}

		// Messages are found by name, private ones too, and go only to enabled scripts on active objects.
		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			// Disabled scripts get no OnTriggerEnter here; Unity sends trigger messages to
			// disabled MonoBehaviours too.
			if (script.enabled && script.gameObject.activeInHierarchy)
				script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
		}
	}
}
