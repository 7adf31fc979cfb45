/*
 * Starts the host for a test on a fresh temp prefs file, then reads back scene objects, the engine
 * log and the saved prefs. Start must run before the others, since Pref reads the file it made.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host on a prefs file of the given lines and reads the scene back.</summary>
static class Game
{
	/// <summary>
	/// Set by each Start; OnlineTests starts the host again on this same file to test a second
	/// launch.
	/// </summary>
	public static string PrefsFile;

	public static void Start(string prefs = "", string screen = "750x1334", string proxy = null)
	{
		Engine.Proxy = proxy;
		PrefsFile = Path.GetTempFileName();
		// Spaces become line breaks, so "a=1 b=2" gives two lines and no value can hold a space.
		File.WriteAllText(PrefsFile, prefs.Replace(' ', '\n'));
		Host.Start(new[] { "--screen", screen, "--prefs", PrefsFile });
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Command(command);
		}
	}

	public static bool Active(string name) => GameObject.Find(name) != null;

	public static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;

	public static string Sprite(string name) => GameObject.Find(name).GetComponent<tk2dBaseSprite>().spriteName;

	public static bool Logged(string line) => Engine.Lines.Contains(line);

	/// <summary>
	/// Gives the value of the first line that starts with key=, or null when there is none.
	/// </summary>
	public static string Pref(string key) => File.ReadAllLines(PrefsFile).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
}
