// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): hands
// on to PlayerPrefs without obscuring; a bool is kept as 1 or 0. Only the members the scripts use.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key) => PlayerPrefs.GetInt(key);

		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

		public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;

		public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

		public static string GetString(string key) => PlayerPrefs.GetString(key);

		public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

		public static void Save() => PlayerPrefs.Save();
	}
}
