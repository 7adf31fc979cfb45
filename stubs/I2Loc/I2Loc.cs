// Stand-in for the I2 Localization plug-in (I2.Loc): the terms come from Resources/I2Languages.csv,
// a header "Key,English[,language ...]" and one term a line; a cell left empty falls back to
// English. The chosen language is kept in the prefs ("language"). Only the members the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string CurrentLanguage
		{
			get => UnityEngine.PlayerPrefs.GetString("language", "English");
			set
			{
				UnityEngine.PlayerPrefs.SetString("language", value);
				UnityEngine.PlayerPrefs.Save();
			}
		}

		static List<string[]> rows;

		internal static List<string[]> Rows => rows ?? (rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv")).Where(l => l.Length > 0).Select(Cells).ToList());

		/// <summary>The languages of the terms file, in its column order.</summary>
		public static List<string> GetAllLanguages() => Rows[0].Skip(1).ToList();

		/// <summary>Splits a line on commas outside double quotes; "" in quotes is one quote.</summary>
		static string[] Cells(string line)
		{
			List<string> cells = new List<string> { string.Empty };
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				if (line[i] == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
				{
					cells[cells.Count - 1] += '"';
					i++;
				}
				else if (line[i] == '"')
				{
					quoted = !quoted;
				}
				else if (line[i] == ',' && !quoted)
				{
					cells.Add(string.Empty);
				}
				else
				{
					cells[cells.Count - 1] += line[i];
				}
			}
			return cells.ToArray();
		}
	}

	public static class ScriptLocalization
	{
		/// <summary>The term in the current language; null when the file has no such key.</summary>
		public static string Get(string key)
		{
			string[] row = LocalizationManager.Rows.FirstOrDefault(r => r[0] == key);
			if (row == null)
			{
				return null;
			}
			int column = Array.IndexOf(LocalizationManager.Rows[0], LocalizationManager.CurrentLanguage);
			string term = column > 0 && column < row.Length ? row[column] : string.Empty;
			return term.Length > 0 ? term : row[1];
		}
	}
}
