// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the scripts use, doing the plain work on the
// simulated player loop of Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal bool destroyed;

		static bool IsNull(Object o) => o is null || o.destroyed;

		// A destroyed object compares equal to null and converts to false, as in the engine.
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		/// <summary>
		/// Gives the bare name, whereas Unity's Object.ToString also appends the type in brackets,
		/// such as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Engine.Instantiate(original);

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);

		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag { get; set; } = "Untagged";

		public Transform transform { get; }

		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		internal Layout.Node source;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene)
			{
				Engine.roots.Add(this);
			}
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activating runs Awake only on scripts not yet awoken in the tree; no OnEnable or
		/// OnDisable is ever called, which Unity does on every activation change.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				Engine.AwakeTree(this);
			}
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Tree(this).Where(g => g.activeInHierarchy))
			{
				found.AddRange(go.components.OfType<T>());
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// While Engine.building is nonzero, Awake waits for the builder; otherwise AwakeTree
			// wakes every not-yet-awoken script in the object's active tree, not just the new
			// component as Unity does.
			if (Engine.building == 0 && activeInHierarchy)
			{
				Engine.AwakeTree(this);
			}
			return component;
		}

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A name that no script has is silently skipped, unlike Unity, whose default
			// RequireReceiver option logs an error.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				Engine.Call(script, methodName, value);
			}
		}

		/// <summary>An active object by name, or by a path such as "a/b".</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.All().FirstOrDefault(go => go.activeInHierarchy && Engine.PathEndsWith(go, path));
		}

		/// <summary>
		/// An undefined tag just gives an empty array here, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.All().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			IEnumerator routine = (IEnumerator)Engine.Call(this, methodName, value);
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) => Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal float resumeAt;
		internal long startFrame;
	}

	/// <summary>
	/// Position, scale and rotation relative to the parent; the world position is the parent's
	/// position plus the local one (no parent scale or rotation is applied).
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 localEulerAngles { get; set; }

		public Quaternion rotation { get => Quaternion.Euler(localEulerAngles); set => localEulerAngles = value.eulerAngles; }

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Setting the parent keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				else
				{
					Engine.roots.Remove(gameObject);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				else
				{
					Engine.roots.Add(gameObject);
				}
				position = world;
			}
		}

		/// <summary>A child by name, inactive ones too, or by a path such as "a/b".</summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found?.children.FirstOrDefault(c => c.name == part);
			}
			return found;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
