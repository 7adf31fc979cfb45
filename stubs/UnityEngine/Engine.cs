// The engine stand-in's player loop: the scene's objects, Awake and Start, coroutines on simulated
// time, Update and FixedUpdate, running tweens, the frame's destroys, scene loads and the log
// lines. The host, the example and the tests drive it with Run; nothing waits in real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The simulated length of one frame, in seconds.</summary>
		public const float Step = 0.02f;

		/// <summary>Scene name to its object list file, for SceneManager.LoadScene.</summary>
		public static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>();

		/// <summary>Every log line so far, as printed.</summary>
		public static readonly List<string> Lines = new List<string>();

		/// <summary>The proxy that web requests go through; none means no network.</summary>
		public static string Proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Tween> tweens = new List<Tween>();
		static readonly List<Object> pending = new List<Object>();
		internal static long frame;
		internal static int building;
		internal static string activeScene = string.Empty;
		internal static int screenWidth = 750;
		internal static int screenHeight = 1334;

		/// <summary>Empties the scene, the loop and the log, and opens the prefs file (none: in memory).</summary>
		public static void Reset(int width = 750, int height = 1334, string prefsFile = null)
		{
			foreach (GameObject go in roots.ToList())
			{
				DestroyNow(go);
			}
			coroutines.Clear();
			tweens.Clear();
			pending.Clear();
			Lines.Clear();
			frame = 0;
			activeScene = string.Empty;
			screenWidth = width;
			screenHeight = height;
			Application.targetFrameRate = -1;
			PlayerPrefs.Open(prefsFile);
		}

		public static void Log(string kind, object message)
		{
			string line = "[" + kind + "] " + message;
			Lines.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Runs frames for this many simulated seconds (one frame at least).</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Step));
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		static void Frame()
		{
			frame++;
			foreach (MonoBehaviour script in Scripts().Where(s => s.awoken && !s.started && s.enabled).ToList())
			{
				script.started = true;
				Call(script, "Start", null);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!coroutines.Contains(c))
				{
					continue;
				}
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(c);
				}
				else if (Ready(c))
				{
					Resume(c);
				}
			}
			foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled).ToList())
			{
				Call(script, "Update", null);
				Call(script, "FixedUpdate", null);
			}
			foreach (Tween tween in tweens.ToList())
			{
				if (tweens.Contains(tween) && (tween.target == null || tween.Tick(Step)))
				{
					tweens.Remove(tween);
				}
			}
			foreach (Object obj in pending.ToList())
			{
				DestroyNow(obj);
			}
			pending.Clear();
		}

		/// <summary>Every object of the scene and of those kept across scenes, parents first.</summary>
		public static IEnumerable<GameObject> All() => roots.ToList().SelectMany(Tree);

		internal static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

		/// <summary>The components of type T on the active objects.</summary>
		public static T[] FindAll<T>() => All().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

		static IEnumerable<MonoBehaviour> Scripts() => All().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>());

		internal static bool PathEndsWith(GameObject go, string[] path)
		{
			Transform t = go.transform;
			for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
			{
				if (t == null || t.name != path[i])
				{
					return false;
				}
			}
			return true;
		}

		internal static void AwakeTree(GameObject go)
		{
			foreach (GameObject child in Tree(go).Where(g => g.activeInHierarchy).ToList())
			{
				foreach (MonoBehaviour script in child.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
				{
					script.awoken = true;
					Call(script, "Awake", null);
				}
			}
		}

		/// <summary>Calls a method by name, private ones too; an exception is logged, as the engine does.</summary>
		internal static object Call(object target, string methodName, object value)
		{
			MethodInfo method = null;
			for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
			{
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == methodName);
			}
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				LogError(e.InnerException);
				return null;
			}
		}

		static void LogError(Exception e) => Log("error", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.routine.Current)
			{
			case WaitForSeconds _:
				// Resumes the frame after the time is reached, so a tween of the same length
				// started with the wait has ended, as in the engine where tweens run first.
				return Time.time > c.resumeAt + 0.0001f;
			case WWW www:
				return www.isDone;
			case Coroutine inner:
				return !coroutines.Contains(inner);
			default:
				return frame > c.startFrame;
			}
		}

		static void Resume(Coroutine c)
		{
			c.startFrame = frame;
			try
			{
				if (!c.routine.MoveNext())
				{
					coroutines.Remove(c);
				}
				else if (c.routine.Current is WaitForSeconds wait)
				{
					c.resumeAt = Time.time + wait.seconds;
				}
			}
			catch (Exception e)
			{
				LogError(e);
				coroutines.Remove(c);
			}
		}

		internal static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			if (go.source == null)
			{
				throw new NotSupportedException("only objects built from a layout can be copied: " + go.name);
			}
			GameObject copy = Layout.Build(new[] { go.source }, true)[0];
			copy.name = go.name + "(Clone)";
			AwakeTree(copy);
			return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
		}

		internal static void Destroy(Object obj)
		{
			if (!(obj is null))
			{
				pending.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				roots.Remove(go);
				foreach (GameObject g in Tree(go).ToList())
				{
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
				}
			}
			else if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		internal static void LoadScene(string name)
		{
			Log("scene", name);
			foreach (GameObject go in roots.Where(r => !r.kept).ToList())
			{
				DestroyNow(go);
			}
			activeScene = name;
			if (Scenes.TryGetValue(name, out string file))
			{
				foreach (GameObject go in Layout.Build(Layout.Read(file), true))
				{
					AwakeTree(go);
				}
			}
		}

		/// <summary>An easing curve by its iTween or HOTween name, for t from 0 to 1.</summary>
		internal static float Ease(string name, float t)
		{
			switch (name.ToLowerInvariant())
			{
			case "linear":
				return t;
			case "easeinquad":
				return t * t;
			case "easeoutquad":
				return t * (2 - t);
			case "easeincirc":
				return 1 - (float)Math.Sqrt(1 - t * t);
			case "easeinback":
				return t * t * (2.70158f * t - 1.70158f);
			case "easeoutback":
				t -= 1;
				return t * t * (2.70158f * t + 1.70158f) + 1;
			case "easeoutbounce":
				if (t < 1 / 2.75f)
				{
					return 7.5625f * t * t;
				}
				if (t < 2 / 2.75f)
				{
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				}
				if (t < 2.5f / 2.75f)
				{
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			}
		}
	}

	/// <summary>A running tween; Tick moves it on and says whether it has ended.</summary>
	internal abstract class Tween
	{
		internal Object target;

		internal abstract bool Tick(float dt);
	}
}
