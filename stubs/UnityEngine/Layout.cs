// The engine stand-in's plain layout format, for prefabs (Resources/) and scenes: one object a
// line, a child indented two spaces more than its parent;
// NAME [!] [#TAG] [Component [field=value ...]] ...
// NAME in double quotes when it has spaces, "!" starts the object inactive, "#TAG" is its tag.
// A GameObject, Transform or component field left unset is bound to the object of the same name
// in the same file; "#" at a line's start is a comment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Reads a layout file into a tree of nodes, then builds GameObjects and components from that
	/// tree. Build binds fields only after every object and component of the call exists, so a
	/// value can name any object built in the same call. Fields given no value are bound afterwards
	/// only when public and of GameObject or Component type, by their own field name, with no
	/// Resources lookup. Engine.building stays raised until Build returns or throws.
	/// </summary>
	internal static class Layout
	{
		internal sealed class Node
		{
			public string name;
			public bool inactive;
			public string tag = "Untagged";
			public readonly List<(string type, List<(string field, string value)> fields)> components = new List<(string, List<(string, string)>)>();
			public readonly List<Node> children = new List<Node>();
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static List<Node> Read(string file)
		{
			List<Node> roots = new List<Node>();
			List<Node> open = new List<Node>();
			foreach (string line in File.ReadAllLines(file))
			{
				string text = line.Trim();
				if (text.Length == 0 || text.StartsWith("#"))
				{
					continue;
				}
				int level = (line.Length - line.TrimStart(' ').Length) / 2;
				List<string> tokens = Tokens(text);
				Node node = new Node { name = tokens[0] };
				foreach (string token in tokens.Skip(1))
				{
					if (token == "!")
					{
						node.inactive = true;
					}
					else if (token.StartsWith("#"))
					{
						node.tag = token.Substring(1);
					}
					else if (token.Contains("="))
					{
						int at = token.IndexOf('=');
						node.components.Last().fields.Add((token.Substring(0, at), token.Substring(at + 1)));
					}
					else
					{
						node.components.Add((token, new List<(string, string)>()));
					}
				}
				// Keeps only the ancestors above this line's level; after a level-2 line the list
				// holds three nodes, so a following level-1 line trims it to one and is added
				// under that node.
				open.RemoveRange(level, open.Count - level);
				(level == 0 ? roots : open[level - 1].children).Add(node);
				open.Add(node);
			}
			return roots;
		}

		static List<string> Tokens(string text)
		{
			List<string> tokens = new List<string>();
			StringBuilder token = new StringBuilder();
			bool quoted = false;
			foreach (char c in text + " ")
			{
				if (c == '"')
				{
					quoted = !quoted;
				}
				else if (c == ' ' && !quoted)
				{
					if (token.Length > 0)
					{
						tokens.Add(token.ToString());
					}
					token.Clear();
				}
				else
				{
					token.Append(c);
				}
			}
			return tokens;
		}

		/// <summary>Builds the objects, then binds their fields by name; Awake is left to the caller.</summary>
		internal static List<GameObject> Build(IEnumerable<Node> nodes, bool inScene)
		{
			Engine.building++;
			try
			{
				List<(Component, List<(string, string)>)> specs = new List<(Component, List<(string, string)>)>();
				List<GameObject> built = nodes.Select(n => Create(n, null, inScene, specs)).ToList();
				List<GameObject> all = built.SelectMany(Engine.Tree).ToList();
				foreach ((Component component, List<(string field, string value)> fields) in specs)
				{
					foreach ((string field, string value) in fields)
					{
						MemberInfo member = component.GetType().GetMember(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First();
						Type type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
						object converted = Convert(value, type, all);
						if (member is FieldInfo fi)
						{
							fi.SetValue(component, converted);
						}
						else
						{
							((PropertyInfo)member).SetValue(component, converted);
						}
					}
					foreach (FieldInfo fi in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					{
						if (fi.GetValue(component) == null && (fi.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(fi.FieldType)))
						{
							fi.SetValue(component, Convert(fi.Name, fi.FieldType, all, false));
						}
					}
				}
				return built;
			}
			finally
			{
				Engine.building--;
			}
		}

		static GameObject Create(Node node, Transform parent, bool inScene, List<(Component, List<(string, string)>)> specs)
		{
			GameObject go = new GameObject(node.name, inScene && parent == null) { source = node, active = !node.inactive, tag = node.tag };
			if (parent != null)
			{
				go.transform.parent = parent;
			}
			foreach ((string type, List<(string, string)> fields) in node.components)
			{
				Type componentType = FindType(type);
				specs.Add((componentType == typeof(Transform) ? go.transform : go.AddComponent(componentType), fields));
			}
			foreach (Node child in node.children)
			{
				Create(child, go.transform, inScene, specs);
			}
			return go;
		}

		static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out Type type))
			{
				// The stand-ins and the scripts' assembly, as the engine knows both.
				type = new[] { typeof(Layout).Assembly, Assembly.Load("game") }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
					?? throw new ArgumentException("no component named " + name);
				types[name] = type;
			}
			return type;
		}

		/// <summary>A field's value: a number, true or false, text, x,y[,z[,w]], or an object of the file or a Resources path.</summary>
		static object Convert(string value, Type type, List<GameObject> all, bool load = true)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = all.FirstOrDefault(g => g.name == value);
				if (go == null)
				{
					return load ? Resources.Load(value, type) : null;
				}
				return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
			}
			if (type == typeof(string))
			{
				return value;
			}
			if (type == typeof(Material))
			{
				return new Material(value);
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, value);
			}
			if (type == typeof(bool))
			{
				return bool.Parse(value);
			}
			float[] n = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			if (type == typeof(Vector3))
			{
				return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			}
			if (type == typeof(Vector2))
			{
				return new Vector2(n[0], n[1]);
			}
			if (type == typeof(Color))
			{
				return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
			}
			return System.Convert.ChangeType(n[0], type, CultureInfo.InvariantCulture);
		}
	}
}
