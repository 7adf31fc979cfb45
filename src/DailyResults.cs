using UnityEngine;
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Sends the result of the last daily dungeon run, stored by the game as "dailyResult", with the
/// username to the game's server; "dailyResultSentDay" keeps its day once the server has answered,
/// so each day's result is sent once.
/// </summary>
public class DailyResults : MonoBehaviour
{
	public void CheckResults()
	{
		if (!string.IsNullOrEmpty(ObscuredPrefs.GetString("dailyResult")) && ObscuredPrefs.GetString("dailyResultSentDay") != ObscuredPrefs.GetString("dailyDungeonDay"))
		{
			StartCoroutine(CoSendResult());
		}
	}

	IEnumerator CoSendResult()
	{
		string url = "http://www.melnorix.com/daily/result.php?user=" + Uri.EscapeDataString(ObscuredPrefs.GetString("username"))
			+ "&day=" + Uri.EscapeDataString(ObscuredPrefs.GetString("dailyDungeonDay"))
			+ "&result=" + Uri.EscapeDataString(ObscuredPrefs.GetString("dailyResult"));
		WWW www = new WWW(url);
		yield return www;

		if (www.error == null)
		{
			ObscuredPrefs.SetString("dailyResultSentDay", ObscuredPrefs.GetString("dailyDungeonDay"));
			ObscuredPrefs.Save();
		}
	}
}
