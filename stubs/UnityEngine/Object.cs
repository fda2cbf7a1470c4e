// A plain stand-in for the Unity 4.6 engine, written for this project (not Unity's code): objects,
// components, the transform hierarchy, behaviours with coroutines, and Instantiate/Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>False for null and for destroyed objects, as the engine's own test.</summary>
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>Copies the whole tree of a prefab or scene object into the scene, with its components'
		/// public fields; references inside the copied tree point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = source.CopyTree(map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Value is Component && !(pair.Value is Transform))
				{
					// Only public instance fields are copied, and only for components other than
					// Transform; Unity also copies private fields marked SerializeField.
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (obj != null && map.ContainsKey(obj))
			{
				return map[obj];
			}
			Array array = value as Array;
			if (array == null)
			{
				return value;
			}
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++)
			{
				array.SetValue(Remap(array.GetValue(i), map), i);
			}
			return array;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// The cast accepts only a GameObject, so passing a component throws
			// InvalidCastException in this stub, while Unity destroys just that component.
			Engine.destroyQueue.Add((GameObject)obj);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.Running<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.Running<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>Every object of the scene and of its prefabs, in the order they were made.</summary>
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool activeValue = true;

		public Transform transform { get; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			foreach (Type type in types.Where(type => type != typeof(RectTransform)))
			{
				AddComponent(type);
			}
			all.Add(this);
		}

		/// <summary>A prefab: an object outside the scene, whose scripts don't run, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name, params Type[] types)
		{
			GameObject obj = new GameObject(name, types);
			obj.prefab = true;
			return obj;
		}

		/// <summary>The first active object of the scene with this name.</summary>
		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(obj => obj.name == name && obj.Runs);
		}

		void Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public bool activeSelf { get { return activeValue; } }

		public bool activeInHierarchy
		{
			get { return activeValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>The old reading, as activeInHierarchy.</summary>
		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			activeValue = value;
		}

		internal bool Runs
		{
			get
			{
				Transform root = transform;
				while (root.parent != null)
				{
					root = root.parent;
				}
				return !destroyed && !root.gameObject.prefab && activeInHierarchy;
			}
		}

		internal GameObject CopyTree(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.activeValue = activeValue;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component component in components.Where(component => !(component is Transform)))
			{
				map[component] = copy.AddComponent(component.GetType());
			}
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.CopyTree(map);
				childCopy.transform.SetParentLocal(copy.transform);
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		internal void DestroyTree()
		{
			destroyed = true;
			foreach (Component component in components)
			{
				component.destroyed = true;
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.DestroyTree();
			}
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>Runs the routine to its first yield; the frame loop resumes it after each wait.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Returns nothing in this stub, while Unity's StartCoroutine returns a Coroutine.
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step())
			{
				Engine.coroutines.Add(coroutine);
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;

		internal bool Step()
		{
			if (!routine.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, such as WaitForEndOfFrame or another
			// routine, is treated like null and gets a resume time half a frame ahead; Unity waits
			// for the end of the frame or for the nested routine to finish.
			resumeAt = Time.time + (wait == null ? Time.deltaTime / 2 : wait.seconds);
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.rotation * localPosition + parentValue.position; }
			set { localPosition = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				SetParentLocal(value);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentValue != null)
			{
				parentValue.children.Remove(this);
			}
			parentValue = value;
			if (value != null)
			{
				value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>The children, in order.</summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		public int GetSiblingIndex()
		{
			// A root object always reports 0 here; Unity gives a root its index among the scene's
			// root objects.
			return parentValue == null ? 0 : parentValue.children.IndexOf(this);
		}

		public bool IsChildOf(Transform other)
		{
			return this == other || (parentValue != null && parentValue.IsChildOf(other));
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}
	}

	/// <summary>A UI object's transform; its anchored position is its local position in the canvas.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			// Through the Vector3 conversion this also sets localPosition.z to 0; Unity keeps z,
			// and measures anchoredPosition from the anchors rather than from the parent's pivot.
			set { localPosition = value; }
		}
	}
}
