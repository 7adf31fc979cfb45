/*
 * Records one finished game in ObscuredPrefs under the keys statisticController reads.
 * totalGamesPlayed rises on every call. A win also raises totalGamesWon and the type's played and
 * won counts, and a loss raises totalGamesLost and the type's played and lost counts. Save then
 * writes them.
 */
using SimpleJSON;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class statisticTracker
{
	public static void UpdateStatistic (string type, bool isWin) {
		ObscuredPrefs.SetInt("totalGamesPlayed", ObscuredPrefs.GetInt("totalGamesPlayed")+1);		
		if(isWin) {
			ObscuredPrefs.SetInt("totalGamesWon", ObscuredPrefs.GetInt("totalGamesWon")+1);
			ObscuredPrefs.SetInt(type+"GamesPlayed", ObscuredPrefs.GetInt(type+"GamesPlayed")+1);
			ObscuredPrefs.SetInt(type+"GamesWon", ObscuredPrefs.GetInt(type+"GamesWon")+1);
		} else {
			ObscuredPrefs.SetInt("totalGamesLost", ObscuredPrefs.GetInt("totalGamesLost")+1);
			ObscuredPrefs.SetInt(type+"GamesPlayed", ObscuredPrefs.GetInt(type+"GamesPlayed")+1);
			ObscuredPrefs.SetInt(type+"GamesLost", ObscuredPrefs.GetInt(type+"GamesLost")+1);
		}
		ObscuredPrefs.Save();
	}
}
