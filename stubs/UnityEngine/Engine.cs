// A plain stand-in for the Unity 4.6 engine, written for this project (not Unity's code): the frame
// loop that the host program drives, time, input, the screen, scenes, box colliders, the camera and
// PlayerPrefs. No physics engine, renderer or audio device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: it starts a scene and runs frames.</summary>
	public static class Engine
	{
		/// <summary>Builds the named scene in code; the host sets it.</summary>
		public static Action<string> SceneBuilder;
		public static bool Quitting;

		internal static string pendingLevel;
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frameCount;

		/// <summary>A fresh start of the program: reads PlayerPrefs and builds the first scene.</summary>
		public static void Start(string scene)
		{
			Quitting = false;
			frameCount = 0;
			Time.time = 0;
			Input.Clear();
			PlayerPrefs.Load();
			Load(scene);
		}

		static void Load(string scene)
		{
			foreach (GameObject obj in GameObject.all.ToList())
			{
				obj.DestroyTree();
			}
			coroutines.Clear();
			touching.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			Application.loadedLevelName = scene;
			SceneBuilder(scene);
		}

		internal static IEnumerable<T> Running<T>()
		{
			return GameObject.all.Where(obj => obj.Runs).SelectMany(obj => obj.components.OfType<T>())
				.Where(component => !(component is Behaviour) || (component as Behaviour).enabled);
		}

		static void Send(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			MethodInfo method;
			if (!messages.TryGetValue((type, message), out method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[(type, message)] = method;
			}
			if (method != null)
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour behaviour in Running<MonoBehaviour>().ToList())
			{
				if (behaviour.started && behaviour.gameObject.Runs && behaviour.enabled)
				{
					Send(behaviour, message);
				}
			}
		}

		/// <summary>One frame in the engine's order.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.time = frameCount * Time.deltaTime;
			List<MonoBehaviour> all = GameObject.all.Where(obj => obj.Runs).SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in all.Where(behaviour => !behaviour.awoken))
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in all.Where(behaviour => behaviour.enabled && !behaviour.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			Each("FixedUpdate");
			Triggers();
			Each("Update");
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(coroutine);
				}
				else if (Time.time >= coroutine.resumeAt - 0.0001f && !coroutine.Step())
				{
					coroutines.Remove(coroutine);
				}
			}
			foreach (Animator animator in Running<Animator>().ToList())
			{
				animator.stateTime += Time.deltaTime;
				if (animator.runtimeAnimatorController != null)
				{
					animator.runtimeAnimatorController.Evaluate(animator);
				}
			}
			Each("LateUpdate");
			Input.Clear();
			foreach (GameObject obj in destroyQueue.ToList())
			{
				obj.transform.SetParentLocal(null);
				obj.DestroyTree();
			}
			destroyQueue.Clear();
			if (pendingLevel != null)
			{
				Load(pendingLevel);
			}
		}

		/// <summary>
		/// This stub tests only box colliders, compares world-aligned bounds and sends only
		/// OnTriggerEnter. Unity instead uses the real box shapes, also sends OnTriggerStay and
		/// OnTriggerExit, and needs a Rigidbody on one of the pair.
		/// </summary>
		static void Triggers()
		{
			List<BoxCollider> boxes = Running<BoxCollider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (BoxCollider trigger in boxes.Where(box => box.isTrigger))
			{
				foreach (BoxCollider other in boxes.Where(box => box != trigger && box.Overlaps(trigger)))
				{
					now.Add((trigger, other));
					if (!touching.Contains((trigger, other)))
					{
						foreach (MonoBehaviour behaviour in trigger.gameObject.components.OfType<MonoBehaviour>())
						{
							Send(behaviour, "OnTriggerEnter", other);
						}
						foreach (MonoBehaviour behaviour in other.gameObject.components.OfType<MonoBehaviour>())
						{
							Send(behaviour, "OnTriggerEnter", trigger);
						}
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	/// <summary>
	/// Here deltaTime is fixed at 0.02, unlike Unity, where it is the measured time of the last
	/// frame.
	/// </summary>
	public static class Time
	{
		/// <summary>A fixed step: every frame runs one FixedUpdate.</summary>
		public static readonly float deltaTime = 0.02f;
		public static readonly float fixedDeltaTime = 0.02f;
		public static float time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only these keys exist in this stub; Unity's KeyCode has every key.
	/// </summary>
	public enum KeyCode { None, Escape, F3 }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>The host sets the input for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool mouseDown;
		static KeyCode keyDown;
		static readonly List<Touch> touches = new List<Touch>();

		/// <summary>
		/// Only button 0 can ever be down in this stub.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }

		public static void Click(Vector2 position)
		{
			mouseDown = true;
			mousePosition = position;
		}

		public static void SetTouch(Touch touch) { touches.Add(touch); }
		public static void PressKey(KeyCode key) { keyDown = key; }

		internal static void Clear()
		{
			mouseDown = false;
			keyDown = KeyCode.None;
			touches.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 600; in Unity these give the real screen size.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	public static class Application
	{
		public static string loadedLevelName;

		/// <summary>At the end of the frame every scene object goes and the host builds the named scene.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.Quitting = true; }
	}

	public static class Debug
	{
		/// <summary>
		/// Log and DrawLine do nothing here, unlike Unity, which logs the message and draws the
		/// line in the editor.
		/// </summary>
		public static void Log(object message) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogDensity;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		Vector3 Extent()
		{
			Quaternion rotation = transform.rotation;
			Vector3 extent = Vector3.zero;
			for (int axis = 0; axis < 3; axis++)
			{
				Vector3 edge = rotation * new Vector3(axis == 0 ? size.x : 0, axis == 1 ? size.y : 0, axis == 2 ? size.z : 0);
				extent = extent + new Vector3(Math.Abs(edge.x), Math.Abs(edge.y), Math.Abs(edge.z)) / 2;
			}
			return extent;
		}

		/// <summary>Whether the world-aligned bounds of the two boxes overlap.</summary>
		internal bool Overlaps(BoxCollider other)
		{
			Vector3 distance = transform.position + transform.rotation * center - other.transform.position - other.transform.rotation * other.center;
			Vector3 reach = Extent() + other.Extent();
			return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z;
		}

		/// <summary>Where the ray enters the box, or -1.</summary>
		internal float Enter(Ray ray)
		{
			Quaternion inverse = Quaternion.Inverse(transform.rotation);
			Vector3 origin = inverse * (ray.origin - transform.position) - center;
			Vector3 direction = inverse * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float half = size[axis] / 2;
				if (Math.Abs(direction[axis]) < 1e-8f)
				{
					if (Math.Abs(origin[axis]) > half)
					{
						return -1;
					}
					continue;
				}
				float t1 = (-half - origin[axis]) / direction[axis];
				float t2 = (half - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near >= 0 && near <= far ? near : -1;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest box collider that the ray enters within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			// Only box colliders can be hit, and there are no layer masks.
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (BoxCollider box in Engine.Running<BoxCollider>())
			{
				float distance = box.Enter(ray);
				if (distance >= 0 && distance <= best)
				{
					best = distance;
					hit.transform = box.transform;
					hit.point = ray.origin + ray.direction * distance;
				}
			}
			return hit.transform != null;
		}
	}

	/// <summary>A perspective camera; screen points are pixels from the bottom left.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// This stub takes the first running camera, whereas Unity picks the one tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.Running<Camera>().FirstOrDefault(); } }

		float Focal { get { return Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f); } }

		/// <summary>z is the depth in front of the camera, negative behind it.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + local.x * Focal / local.z, Screen.height / 2f + local.y * Focal / local.z, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 direction = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, Focal);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A text file from the Resources folder beside the build, by its name without ".txt".</summary>
		public static Object Load(string path)
		{
			// Only .txt files on disk are loaded, as TextAssets, unlike Unity, which loads any
			// asset type from the build.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	/// <summary>Kept in the file that UNITY_PLAYERPREFS names (else PlayerPrefs.txt beside the build):
	/// Save writes it and the next start reads it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath))
			{
				return;
			}
			foreach (string[] row in File.ReadAllLines(FilePath).Select(line => line.Split('\t')).Where(row => row.Length == 3))
			{
				values[row[1]] = row[0] == "i" ? int.Parse(row[2]) : row[2];
			}
		}

		/// <summary>
		/// Values reach the file only when Save is called; Unity also writes them when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(FilePath, values.Select(pair => (pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + pair.Value));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}
	}
}
