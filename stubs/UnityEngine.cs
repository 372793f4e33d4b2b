// Stand-in of the Unity engine: only the members that the game's scripts call, and the frame loop that the example drives.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		/// <summary>
		/// This is fixed at 1/32 s, so every frame advances the same amount of time; Unity measures
		/// each frame's actual duration.
		/// </summary>
		public static float deltaTime = 1f / 32;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool down, up;

		/// <summary>
		/// The button argument is ignored and the result is whatever the driver set for this frame,
		/// unlike Unity, which tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButtonUp(int button) => up;
	}

	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";

		static Dictionary<string, int> read() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => read().TryGetValue(key, out int value) ? value : defaultValue;

		/// <summary>
		/// Each call rereads or rewrites playerprefs.txt as key=value lines, whereas Unity keeps
		/// prefs in platform storage and writes them on Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			var all = read();
			all[key] = value;
			File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Object
	{
		internal bool destroyed;

		/// <summary>
		/// This takes effect at once, and a destroyed GameObject stays in Engine.objects with its
		/// scripts still running; Unity destroys objects after the current Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is Component c)
				c.gameObject.components.Remove(c);
		}

		public static implicit operator bool(Object o) => o != null && !o.destroyed;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name, Transform parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			transform.parent = parent;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.send("Awake");
			return component;
		}

		internal void send(string message, params object[] args)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.send(message, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		internal bool started;

		public static void print(object message) => System.Console.WriteLine(message);

		internal void send(string message, params object[] args)
		{
			var key = (GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, args);
		}
	}

	// No rotation in the stand-in: a child follows its parent's position and scale.
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition, localScale = Vector3.one;

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
			set
			{
				localPosition = value;
				if (parent != null)
				{
					Vector3 d = value - parent.position, s = parent.lossyScale;
					localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}

		public void Translate(Vector3 translation) => position += translation;

		public Vector3 TransformDirection(Vector3 direction) => direction;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public class Mesh : Object
	{
		/// <summary>
		/// These are plain arrays here and are changed in place, whereas Unity's vertices and
		/// triangles getters return copies.
		/// </summary>
		public Vector3[] vertices;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public int triangleIndex;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

		static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		static float dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		static float radius(SphereCollider c) => c.radius * new[] { c.transform.lossyScale.x, c.transform.lossyScale.y, c.transform.lossyScale.z }.Max();

		/// <summary>
		/// Only objects with a MeshCollider are tested, against their MeshFilter's mesh, whereas
		/// Unity's Raycast also hits other collider types.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = maxDistance };
			foreach (var g in Engine.active().Where(g => g.GetComponent<MeshCollider>()))
			{
				Mesh mesh = g.GetComponent<MeshFilter>().mesh;
				Vector3 local = origin - g.transform.position;
				int[] t = mesh.triangles;
				for (int i = 0; i < t.Length; i += 3)
				{
					// Moller-Trumbore: where the ray crosses the triangle, in the triangle's own coordinates u and v.
					Vector3 a = mesh.vertices[t[i]], e1 = mesh.vertices[t[i + 1]] - a, e2 = mesh.vertices[t[i + 2]] - a, s = local - a, p = cross(direction, e2);
					float det = dot(e1, p), u = dot(s, p) / det;
					if (det == 0 || u < 0 || u > 1)
						continue;
					Vector3 q = cross(s, e1);
					float v = dot(direction, q) / det, distance = dot(e2, q) / det;
					if (v >= 0 && u + v <= 1 && distance >= 0 && distance <= hit.distance)
						hit = new RaycastHit { transform = g.transform, triangleIndex = i / 3, distance = distance };
				}
			}
			return hit.transform != null;
		}

		internal static void step()
		{
			var objects = Engine.active();
			foreach (var body in objects.Select(g => g.GetComponent<Rigidbody>()).Where(b => b && (b.useGravity || b.velocity.y != 0)))
			{
				if (Raycast(body.transform.position, Vector3.down, out _, radius(body.GetComponent<SphereCollider>())))
					body.velocity = Vector3.zero;
				else if (body.useGravity)
					body.velocity.y -= 9.81f * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}

			var colliders = objects.Select(g => g.GetComponent<SphereCollider>()).Where(c => c).ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || !(a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()))
						continue;
					Vector3 d = a.transform.position - b.transform.position;
					float reach = radius(a) + radius(b);
					bool overlap = dot(d, d) < reach * reach;
					if (overlap ? !touching.Add((a, b)) : !touching.Remove((a, b)))
						continue;
					string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
					a.gameObject.send(message, b);
					b.gameObject.send(message, a);
				}
		}

		internal static void clear() => touching.Clear();
	}

	// The stand-in's own loop: what the engine does in each frame and when the window gains focus.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();

		internal static List<GameObject> active() => objects.Where(g => g.activeInHierarchy).ToList();

		public static void frame()
		{
			var scripts = active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.send("Start");
			}
			foreach (var script in scripts)
				script.send("Update");
			foreach (var script in scripts)
				script.send("LateUpdate");
			// Physics runs after Update and LateUpdate here, whereas in Unity the physics step and
			// its trigger messages come before Update.
			Physics.step();
			DG.Tweening.DOTween.update(Time.deltaTime);
			Input.down = Input.up = false;
		}

		public static void focus()
		{
			foreach (var g in active())
				g.send("OnApplicationFocus", true);
		}
	}
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		static Scene active;

		public static void register(string name, System.Action build) => scenes[name] = build;

		public static Scene GetActiveScene() => active;

		/// <summary>
		/// The scene loads at once by running the build registered under the name, whereas Unity
		/// finishes LoadScene in the next frame and sends OnDestroy to the objects it removes.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (var g in Engine.objects)
				g.destroyed = true;
			Engine.objects.Clear();
			Physics.clear();
			active.name = name;
			scenes[name]();
		}
	}
}
