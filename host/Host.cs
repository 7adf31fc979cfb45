// The start: a console program that plays the engine's part for the start scene. It loads
// StartScene.txt, runs the engine stand-in's player loop on simulated time and takes commands
// from standard input until it ends:
//   tap NAME          the click of the button NAME
//   tap               a tap on the screen
//   type NAME TEXT    TEXT typed into the text field NAME
//   wait SECONDS      lets that much simulated time pass
//   show [NAME]       each active object under NAME (or in the scene), one a line
// Options: --screen WxH (default 750x1334), --prefs FILE (default PlayerPrefs.txt).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	public static void Main(string[] args)
	{
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start(string[] args)
	{
		int width = 750;
		int height = 1334;
		string prefs = "PlayerPrefs.txt";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
			else if (args[i] == "--prefs")
			{
				prefs = args[i + 1];
			}
		}
		Engine.Reset(width, height, prefs);
		Engine.Scenes["StartScene"] = Path.Combine(AppContext.BaseDirectory, "StartScene.txt");
		SceneManager.LoadScene("StartScene");
		Engine.Run(Engine.Step);
	}

	/// <summary>Runs one command; each but wait and show is followed by one frame.</summary>
	public static void Command(string line)
	{
		Console.WriteLine("> " + line);
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : null;
		switch (words.FirstOrDefault())
		{
		case "tap" when argument == null:
			foreach (TapRecognizer recognizer in Engine.FindAll<TapRecognizer>())
			{
				recognizer.Tap();
			}
			break;
		case "tap":
			Tap(argument);
			break;
		case "type":
			string[] field = argument.Split(' ', 2);
			tk2dUITextInput input = GameObject.Find(field[0])?.GetComponent<tk2dUITextInput>();
			if (input == null)
			{
				Console.WriteLine("no active text field " + field[0]);
				return;
			}
			input.Text = field.Length > 1 ? field[1] : string.Empty;
			break;
		case "wait":
			Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
			return;
		case "show":
			foreach (GameObject root in argument == null ? Engine.All().Where(go => go.transform.parent == null) : new[] { GameObject.Find(argument) })
			{
				Show(root, 0);
			}
			return;
		default:
			Console.WriteLine("commands: tap [NAME], type NAME TEXT, wait SECONDS, show [NAME]");
			return;
		}
		Engine.Run(Engine.Step);
	}

	/// <summary>A touch on the button: it takes it only while it is active and its collider is on.</summary>
	static void Tap(string name)
	{
		GameObject button = GameObject.Find(name);
		if (button == null || button.GetComponent<tk2dUIItem>() == null)
		{
			Console.WriteLine("no active button " + name);
		}
		else if (button.GetComponent<BoxCollider>() != null && !button.GetComponent<BoxCollider>().enabled)
		{
			Console.WriteLine(name + " takes no taps now");
		}
		else
		{
			button.GetComponent<tk2dUIItem>().Click();
		}
	}

	static void Show(GameObject go, int depth)
	{
		if (go == null || !go.activeInHierarchy)
		{
			Console.WriteLine("no active object of that name");
			return;
		}
		StringBuilder line = new StringBuilder(new string(' ', depth * 2) + go.name + " " + go.transform.localPosition);
		if (go.transform.localScale != new Vector3(1, 1, 1))
		{
			line.Append(" scale=" + go.transform.localScale);
		}
		TMP_Text text = go.GetComponent<TMP_Text>();
		if (text != null)
		{
			line.Append(" text=\"" + text.text?.Replace("\n", "\\n") + "\"");
		}
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		if (sprite != null && sprite.spriteName != null)
		{
			line.Append(" sprite=" + sprite.spriteName);
		}
		float? alpha = text?.color.a ?? sprite?.color.a;
		if (alpha != null && alpha < 1)
		{
			line.Append(" alpha=" + Math.Round(alpha.Value, 2));
		}
		if (go.GetComponent<BoxCollider>() != null && !go.GetComponent<BoxCollider>().enabled)
		{
			line.Append(" collider=off");
		}
		if (go.GetComponent<AudioSource>() != null && go.GetComponent<AudioSource>().isPlaying)
		{
			line.Append(" playing volume=" + Math.Round(go.GetComponent<AudioSource>().volume, 2));
		}
		Console.WriteLine(line);
		foreach (Transform child in go.transform)
		{
			if (child.gameObject.activeSelf)
			{
				Show(child.gameObject, depth + 1);
			}
		}
	}
}
