using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The daily dungeon can be played once a day; the day of the last run is kept in
/// "dailyDungeonDay".
/// </summary>
public class dailyDungeonController : MonoBehaviour
{
	public void CheckForDailyDungeon()
	{
		string today = DateTime.Now.ToString("yyyyMMdd");

		// The message popup and the scene load go through the start menu's own coroutines.
		if (ObscuredPrefs.GetString("dailyDungeonDay") == today)
		{
			GetComponent<startController>().StartCoroutine("CoDisplayMessage", I2.Loc.ScriptLocalization.Get("daily.played"));
		}
		else
		{
			ObscuredPrefs.SetString("dailyDungeonDay", today);
			ObscuredPrefs.SetString("gameMode", "daily");
			ObscuredPrefs.Save();

			GetComponent<startController>().StartCoroutine("CoLoadSceneGame", "GameScene");
		}
	}
}
