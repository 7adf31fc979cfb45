// Stand-in for the engine's services and plain components: time, screen, application, device,
// log, resources, scenes, saved preferences, web requests, colliders, renderers, particles,
// audio, materials and textures. Only the members the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Always 0.02 seconds (Engine.Step), so timing is the same on every run; in Unity it is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime => Engine.Step;

		public static float time => (float)(Engine.frame * (double)Engine.Step);
	}

	public static class Screen
	{
		public static int width => Engine.screenWidth;

		public static int height => Engine.screenHeight;
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>The network is there when a proxy is set for the web requests.</summary>
		public static NetworkReachability internetReachability => Engine.Proxy == null ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url) => Engine.Log("url", url);
	}

	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1,
		Large = 0,
		Small = 2
	}

	public static class Handheld
	{
		/// <summary>
		/// The style is ignored; Unity applies it to the next StartActivityIndicator on the device.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

		public static void StartActivityIndicator() => Engine.Log("device", "activity indicator on");

		public static void StopActivityIndicator() => Engine.Log("device", "activity indicator off");
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log("log", message);
	}

	/// <summary>Loads Resources/PATH.txt, a layout whose root is the prefab; each path is read once.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path) => Load(path, typeof(GameObject));

		public static Object Load(string path, Type type)
		{
			if (!loaded.TryGetValue(path, out GameObject prefab))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				prefab = File.Exists(file) ? Layout.Build(Layout.Read(file), false)[0] : null;
				loaded[path] = prefab;
			}
			return prefab == null || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
		}

		/// <summary>
		/// Does nothing; in Unity it frees unreferenced assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// An HTTP GET through the proxy in Engine.Proxy (the http_proxy setting). It is done when
	/// made: a request takes no simulated time. With no proxy there is no network.
	/// </summary>
	public class WWW
	{
		public string text { get; }

		public string error { get; }

		public bool isDone => true;

		public WWW(string url)
		{
			if (Engine.Proxy == null)
			{
				error = "no network";
				return;
			}
			try
			{
				using HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Engine.Proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) };
				HttpResponseMessage response = client.GetAsync(url).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	/// <summary>Saved preferences, one key=value a line in the prefs file.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
				{
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
			}
		}

		/// <summary>
		/// Ints and strings share one string table, so GetInt reads a string that parses as a
		/// number, and GetString reads an int as its text; Unity keeps the types apart and returns
		/// the default on a mismatch.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

		public static void SetInt(string key, int value) => values[key] = value.ToString();

		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;

		public static void SetString(string key, string value) => values[key] = value;

		public static void Save()
		{
			// Values reach the file only here and only when Reset was given a file; Unity also
			// writes preferences to disk when the application quits.
			if (file != null)
			{
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float startSize { get; set; }

		bool emitting = true;

		public EmissionModule emission => new EmissionModule(this);

		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop, whereas Unity clears it when the clip ends.
			isPlaying = true;
			Engine.Log("sound", name);
		}

		public void Stop() => isPlaying = false;
	}

	/// <summary>A material: its name and colour.</summary>
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}

		internal Material(string name)
		{
			this.name = name;
		}

		public void CopyPropertiesFromMaterial(Material source) => color = source.color;
	}

	public class Texture2D : Object
	{
		public int width { get; }

		public int height { get; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name => Engine.activeScene;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

		public static Scene GetActiveScene() => new Scene();
	}
}
